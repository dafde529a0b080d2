/*
 * On Start, applies every pending level-up, saves the player, shows the new level with the attack
 * and health gains, and tops stocked hearts up. Once the fade-in ends, the return button fades out
 * to the menu scene.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameLevelUpWindow : WindowBase
{
    public Button ReturnButton;
    public Text Level;
    public Text AttackBonus;
    public Text ScoreBonus;

    private void Start()
    {
        int attackBefore = Common.Cache.Players.Attack;
        int healthBefore = Common.Cache.Players.Health;
        // Levels up repeatedly while IsGrowth allows; attack 10 before and 14 after displays a
        // bonus of 4.
        while (Common.Cache.Players.IsGrowth())
        {
            Common.Cache.Players.LevelUp();
        }
        Common.Cache.Players.Save();
        int attackAfter = Common.Cache.Players.Attack;
        int healthAfter = Common.Cache.Players.Health;

        Level.text = "Lv." + Common.Cache.Players.Level;
        AttackBonus.text = "攻撃力 + " + (attackAfter - attackBefore);
        // The health gain is written to the ScoreBonus text.
        ScoreBonus.text = "体力 + " + (healthAfter - healthBefore);

        if (Controller as GameCanvasController) {
            GameCanvasController canvas = Controller as GameCanvasController;
            // A stock below 6 is set to 5, so 2 becomes 5, while 6 or more is left alone.
            if (canvas.saveDataManager.GetStockHeart() < 6) canvas.saveDataManager.SaveStockHeart(5);
        }

        Controller.WhiteIn(() => {
            AddListener();
        });
    }

    public void AddListener()
    {
        ReturnButton.onClick.AddListener(() => {
            if (Controller as GameCanvasController)
            {
                Common.Sound.playSE(Common.Sound.GetSoundFileName((int)Sound.SEKind.SEUnitControl));
                GameCanvasController canvas = Controller as GameCanvasController;
                canvas.WhiteOut(() => {
                    canvas.TransitionMenu();
                }, 100, true);
            }
        });
    }
}
