/*
 * Drives a header bar showing the menu name, coins, level, experience gauge and heart timer. The
 * top and bottom images and the name text fade toward a static dstColor shared by every instance.
 * OnEnable snaps them to that color and Update keeps fading toward it. Awake records the
 * RectTransform size, which Update restores every frame, and loads the player and game caches that
 * UpdateHeaderAll reads. HeartController writes the heart timer through the two
 * UpdateHeaderHeartRemainTime overloads.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// UIヘッダ用コントローラー
/// 
/// </summary>
public class UIHeaderController : MonoBehaviour {

    [SerializeField]
    private Image imgTop;

    [SerializeField]
    private Image imgBottom;

    [SerializeField]
    private Text txtMenuName;

    [SerializeField]
    private Text txtCoin;

    [SerializeField]
    private Text txtLv;

    [SerializeField]
    private Text txtGaugePer;

    [SerializeField]
    private Text txtHeartTime;

    [SerializeField]
    private Image imgGauge;

    [SerializeField]
    private Image[] arrImgHeart;

    /// <summary>
    /// Public so HeartController can reach the heart icons through it.
    /// </summary>
    [SerializeField]
    public GameObject HeartPanel;

    /// <summary>
    /// Static, so ChangeColor on one header recolors every header.
    /// </summary>
    public static Color dstColor;

    private string menuName = "TEST";

    private Vector2 TransformSize;

    private void Awake()
    {
        RectTransform transform = (RectTransform)this.transform;
        TransformSize = transform.sizeDelta;
        Common.Cache.Players.Load();
        Common.Cache.Game.Load();
    }

    // Use this for initialization
    void Start () {
    }

    private void OnEnable()
    {
        imgTop.color = Color.white;
        imgBottom.color = Color.white;
        txtMenuName.color = Color.white;
        // The graphics are set to white first, so the near-instant cross-fade leaves the shown
        // color equal to dstColor.
        imgTop.CrossFadeColor(dstColor, 0.0001f, false, true);
        imgBottom.CrossFadeColor(dstColor, 0.0001f, false, true);
        txtMenuName.CrossFadeColor(dstColor, 0.0001f, false, true);

        UpdateHeaderAll();
    }

    // Update is called once per frame
    void Update () {

        RectTransform transform = (RectTransform)this.transform;
        // Restores the size captured in Awake on every frame, undoing any outside resize.
        transform.sizeDelta = TransformSize;
        imgTop.CrossFadeColor(dstColor, 0.3f, false, true);
        imgBottom.CrossFadeColor(dstColor,0.3f,false,true);
        txtMenuName.CrossFadeColor(dstColor, 0.3f, false, true);
    }

    void ChangeName (string Name )
    {
        menuName = Name;
        UpdateHeaderText(menuName);
    }

    void ChangeColor ( Color col )
    {
        dstColor = col;
    }
    /// <summary>
    /// 全ての表示を強引に更新
    /// </summary>
    public void UpdateHeaderAll()
    {
        UpdateHeaderText(menuName);
        UpdateHeaderCoin(Common.Cache.Game.Coin);
        UpdateHeaderLv(Common.Cache.Players.Level);

        int ExpMin = 0;
        int ExpMax = 999999999;
        // At level 25 and above the huge ExpMax keeps the ratio near zero. Example: level 3,
        // experience 50 and a Growth[3] threshold of 200 give 0.25.
        if (Common.Cache.Players.Level < 25)
        {
            ExpMax = Common.Cache.Tables.Growth[Common.Cache.Players.Level].Experience;
        }
        float val = (float)(Common.Cache.Players.Experience - ExpMin) / (float)(ExpMax - ExpMin);

        UpdateHeaderExpPer(val);
    }

    /// <summary>
    /// ヘッダーの表示テキストを変更
    /// </summary>
    /// <param name="name"></param>
    public void UpdateHeaderText(string name)
    {
        menuName = name;
        txtMenuName.text = menuName;
    }
    /// <summary>
    /// ヘッダーの表示ゴールドを変更
    /// </summary>
    /// <param name="val"></param>
    private void UpdateHeaderCoin(int val)
    {
        // Example: 12345 is shown as "12,345".
        txtCoin.text = val.ToString("#,0");
    }
    /// <summary>
    /// ヘッダーの表示レベルを変更
    /// </summary>
    /// <param name="val"></param>
    private void UpdateHeaderLv(int val)
    {
        txtLv.text = string.Format("LV.{0}",val);
    }
    /// <summary>
    /// ヘッダーのレベルゲージを変更
    /// </summary>
    /// <param name="val">比率</param>
    private void UpdateHeaderExpPer(float val)
    {
        imgGauge.fillAmount = val;
        // Example: 0.25 fills a quarter of the gauge and shows "25%".
        txtGaugePer.text = string.Format("{0:00}%",val * 100);
    }

    /// <summary>
    /// ヘッダーのハート回復残り時間を変更
    /// </summary>
    /// <param name="span">残り時間</param>
    public void UpdateHeaderHeartRemainTime(System.TimeSpan span)
    {
        // Uses only the Minutes and Seconds components. Example: 14 min 5 s is shown as "14:05".
        txtHeartTime.text = string.Format("{0:00}:{1:00}", span.Minutes, span.Seconds);
    }

    public void UpdateHeaderHeartRemainTime(string str)
    {
        txtHeartTime.text = str;
    }
}
