/*
 * Window whose SkipButton closes it through the inherited Close call.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameAdventureWindow : WindowBase
{
    public Button SkipButton;

	void Start()
	{
        SkipButton.onClick.AddListener(() => {
            Close();
        });
    }

	void Update()
	{

	}
}
