/*
 * Lets the player pick a stage and pre-game items before play. The constructor loads the player
 * cache and unlocks stage toggles by level. It also builds six item toggles showing either the
 * owned count or the coin price. Turning an item on spends an owned unit or deducts coins at once
 * in Common.Cache.Game through SetSelectedItem. Back, or Play with zero hearts, refunds everything
 * through RestoreHolder. Otherwise Play writes level stats and chosen items into the player cache
 * and saves it.
 */
using UnityEngine;
using System.Collections.Generic;
using UnityEngine.UI;
using UnityEngine.Events;

using System;


public class ItemSelectDialogScreen : UIMenu
{
		private CustomButton playButton;
		private CustomButton ShopButton;
		private CustomButton backButton;
		
		private Button Stage01;
		private Button Stage02;
		private Button Stage03;
		private Button Stage04;
		private Button Stage05;

		private ItemButton Item01;
		private ItemButton Item02;
		private ItemButton Item03;
		private ItemButton Item05;
		private ItemButton Item06;
		private ItemButton Item07;

		private GameObject UIBody;
		
		UIHeaderController headerController;
	 
		/// <summary>
		/// Running total of coins spent on paid selections, raised and lowered in step with Coin in
		/// SetSelectedItem.
		/// </summary>
		int	TotalItemPrice;
		/// <summary>
		/// Zero-based stage index 0–4; it reaches Common.Cache.SelectedStage only when
		/// SetPlayerStatus runs.
		/// </summary>
		int selectedStage;

		Text txtDesc;

		public ItemSelectDialogScreen(Dictionary<string, GameObject> UIObject)
		{
				// Loaded first because AddStageButton reads Players.Level and SetPlayerStatus
				// reads Level and Experience.
				Common.Cache.Players.Load();
				UIBody = UIObject ["UIBody"];
				headerController = UIObject ["UIHeader"].GetComponent<UIHeaderController> ();
	
				playButton = UIBody.transform.FindChild("4201_btn_stg").gameObject.AddComponent<CustomButton>();
				playButton.OnTouchUp = new CustomButton.OnTouchUpEvent(PlayButtonOnClick);
				playButton.animationName = "Ani__UI__touch_btn_circle_1";
				backButton = UIBody.transform.FindChild("4202_btn_back").gameObject.AddComponent<CustomButton>();
				backButton.OnTouchUp = new CustomButton.OnTouchUpEvent(BackButtonOnClick);
				backButton.animationName = "Ani__UI__touch_btn_circle_0";
				ShopButton = UIBody.transform.FindChild("4203_btn_shop").gameObject.AddComponent<CustomButton>();
				ShopButton.OnTouchUp = new CustomButton.OnTouchUpEvent(ShopButtonOnClick);
				ShopButton.animationName = "Ani__UI__touch_btn_circle_0";
				ShopButton.multitouch=true;
				
				txtDesc =  UIBody.transform.FindChild ("3000_iten_text").gameObject.GetComponent<Text> ();

				// Each stage index n unlocks at level n*3 or above; locked stages leave their
				// Button field null.
				AddStageButton (ref Stage05, Stage05ButtonOnClick, "2000_btn_stage05", 4);
				AddStageButton (ref Stage04, Stage04ButtonOnClick, "2000_btn_stage04", 3);
				AddStageButton (ref Stage03, Stage03ButtonOnClick, "2000_btn_stage03", 2);
				AddStageButton (ref Stage02, Stage02ButtonOnClick, "2000_btn_stage02", 1);
				AddStageButton (ref Stage01, Stage01ButtonOnClick, "2000_btn_stage01", 0);
		
				// Starts from the cached stage, so pressing Play without touching a stage keeps
				// the previous choice.
				setSelectedStage (Common.Cache.SelectedStage);

				// Items 01–03 cost 1000 coins and 07, 05 and 06 cost 2000; owned counts come from
				// the cache at construction.
				AddItemButton (ref Item01, Item01ButtonOnClick, "3101_btn_itme_01", "3100_coin_num_01", 1000, Common.Cache.Game.HaveItem01, "獲得経験値が2倍になる");
				AddItemButton (ref Item02, Item02ButtonOnClick, "3201_btn_itme_02", "3200_coin_num_02", 1000, Common.Cache.Game.HaveItem02, "獲得スコアが2倍になる");
				AddItemButton (ref Item03, Item03ButtonOnClick, "3301_btn_itme_03", "3300_coin_num_03", 1000, Common.Cache.Game.HaveItem03, "獲得コインが2倍になる");
				AddItemButton (ref Item07, Item07ButtonOnClick, "3701_btn_itme_07", "3700_coin_num_07", 2000, Common.Cache.Game.HaveItem07, "獲得経験値が3倍になる");
				AddItemButton (ref Item05, Item05ButtonOnClick, "3501_btn_itme_05", "3500_coin_num_05", 2000, Common.Cache.Game.HaveItem05, "体力が増加された状態でスタート");
				AddItemButton (ref Item06, Item06ButtonOnClick, "3601_btn_itme_06", "3600_coin_num_06", 2000, Common.Cache.Game.HaveItem06, "スタートダッシュ＋フィーバーゲージが溜まりやすくなる");

				// After setup, updateAllItem refreshes labels, coin icons and interactability from
				// the current cache.
				TotalItemPrice = 0;
		
				updateAllItem ();
		}
		
		/// <summary>
		/// With level 7, indexes 0, 1 and 2 unlock (0, 3, 6 ≤ 7) but 3 needs level 9. An unlocked
		/// stage loses its lock overlays and gets a toggle_item toggle at 0.7 scale. That toggle
		/// joins the parent ToggleGroup, so only one stage toggle is on at a time.
		/// </summary>
		void AddStageButton(ref Button btn, UnityAction<bool> onclick, string btnname, int stagenum)
		{
				if(stagenum*3 <= Common.Cache.Players.Level){
						btn = UIBody.transform.FindChild(btnname).gameObject.GetComponent<Button>();
						btn.transform.Find ("2003_lockbg").gameObject.SetActive (false);
						btn.transform.Find ("2004_lock").gameObject.SetActive (false);
						
						GameObject em = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Prefabs/Gui/NewUI/toggle_item"));
						em.GetComponent<Toggle> ().targetGraphic = null;
						em.transform.parent = btn.transform;
						em.transform.localScale = Vector3.one * 0.7f;		
						em.transform.localPosition = Vector3.zero;
						em.GetComponent<Toggle> ().group = btn.transform.GetComponentInParent<ToggleGroup> ();
						
						// The stage handlers ignore val, so any change of this toggle, on or off,
						// sets its own index.
						em.GetComponent<Toggle> ().onValueChanged.AddListener (onclick);
						
						// Setting isOn after the listener is attached raises onValueChanged, which
						// also runs the stage handler for the cached index.
						if (stagenum == Common.Cache.SelectedStage){
								em.GetComponent<Toggle>().isOn = true;
								Common.Cache.SelectedStage = stagenum;
						}
				}
		}

		/// <summary>
		/// A fresh ItemButton is bound to its button and label Text. The label shows "x{count}"
		/// when the player owns any, else the price with format "{0:0,000}", e.g. 2000 → "2,000".
		/// Its toggle stays outside any group, so several items can be on at once.
		/// </summary>
		void AddItemButton(ref ItemButton item,  UnityAction<bool> onclick, string btnname,string labelname , int price , int havenum, string desc)
		{
				item = new ItemButton ();
		
				item.Btn = UIBody.transform.FindChild (btnname).gameObject.GetComponent<Button>();
				item.labelObject = UIBody.transform.FindChild (labelname).gameObject;
				item.ItemPrice = price;
				item.txtobj	= item.labelObject.GetComponent<Text>();
				item.Description = desc;

				if ( havenum > 0 ) {
						item.txtobj.text = string.Format("x{0}",havenum);
				} else {
						item.txtobj.text = string.Format("{0:0,000}",item.ItemPrice);
				}

				GameObject em = (GameObject)UnityEngine.Object.Instantiate (Resources.Load ("Prefabs/Gui/NewUI/toggle_item"));
				em.GetComponent<Toggle> ().targetGraphic = null;
				em.transform.parent = item.Btn.transform;
				em.transform.localScale = Vector3.one;		
				em.transform.localPosition = Vector3.zero;
		
				em.GetComponent<Toggle> ().onValueChanged.AddListener (onclick);

				// Kept so SetSelectedItem and RestoreHolder can switch the toggle off from code.
				item.toggle = em.GetComponent<Toggle> ();

		}

		public override void SetScreen()
		{
				// Every call instantiates another UI__ItemSelect copy, and no reference to it is
				// kept.
				GameObject itemSelectView = UnityEngine.Object.Instantiate((GameObject)( Resources.Load("Ui/UI__ItemSelect")))as GameObject;
				itemSelectView.SetActive(true);	


		}
		void setSelectedStage(int stagenum){
		
				selectedStage = stagenum;
		}

		void Stage01ButtonOnClick(bool val){
		setSelectedStage (0);
	}
	
		void Stage02ButtonOnClick(bool val){
		setSelectedStage (1);
	}
		void Stage03ButtonOnClick(bool val){
		setSelectedStage (2);

	}
		void Stage04ButtonOnClick(bool val){
		setSelectedStage (3);
	}
		void Stage05ButtonOnClick(bool val){
		setSelectedStage (4);
	}


	/// <summary>
	/// Three outcomes, all through nextEvent(1). Tutorial not cleared goes to TUTORIAL_1 and saves
	/// status. Zero hearts refunds selections and goes to PLAY_GAME_ERROR. Otherwise the game goes
	/// to PLAY_GAME and saves status. No heart is spent here.
	/// </summary>
	void PlayButtonOnClick()
	{				

				SaveDataManager sdm = SaveDataManager.Instance;
				if (!sdm.GetClearTutorialFlg ()) {
						UIMenuController.menuCursor = UIMenu.State.TUTORIAL_1;
						SetPlayerStatus();
			
				} else if (sdm.GetHeart () == 0) {
						// Refunds before leaving, so the coins or units taken by selections are
						// not lost on the error path.
						RestoreHolder ();
						UIMenuController.menuCursor = UIMenu.State.PLAY_GAME_ERROR;
				} else {

						
		
						UIMenuController.menuCursor = UIMenu.State.PLAY_GAME;

						SetPlayerStatus();
			
				}

				nextEvent(1);

	}

	void BackButtonOnClick()
	{
				RestoreHolder ();
				UIMenuController.menuCursor = UIMenu.State.RANKING_MENU;

				nextEvent(1);
	}

	/// <summary>
	/// For each selected item, the toggle is turned off and the item is returned: one unit to its
	/// owned count if it was free, else ItemPrice coins.
	/// </summary>
	void RestoreHolder()
	{
				if (Item01.Selected) {
						// Selected is cleared before isOn is set false. The onValueChanged call
						// that follows reaches SetSelectedItem with Selected already false, so its
						// refund branch is skipped and nothing is refunded twice.
						Item01.Selected = false;
						Item01.toggle.isOn = false;

						if (Item01.freeSelect) {
								Item01.freeSelect = false;
								Common.Cache.Game.HaveItem01 ++;
						} else {
								Common.Cache.Game.Coin += Item01.ItemPrice;
						}
				}


				if (Item02.Selected) {
						Item02.Selected = false;
						Item02.toggle.isOn = false;
		
						if (Item02.freeSelect) {
								Item02.freeSelect = false;
								Common.Cache.Game.HaveItem02 ++;
						} else {
								Common.Cache.Game.Coin += Item02.ItemPrice;
						}
				}


				if (Item03.Selected) {
						Item03.Selected = false;
						Item03.toggle.isOn = false;
		
						if (Item03.freeSelect) {
								Item03.freeSelect = false;
								Common.Cache.Game.HaveItem03 ++;
						} else {
								Common.Cache.Game.Coin += Item03.ItemPrice;
						}
				}

				if (Item05.Selected) {
						Item05.Selected = false;
						Item05.toggle.isOn = false;
		
						if (Item05.freeSelect) {
								Item05.freeSelect = false;
								Common.Cache.Game.HaveItem05 ++;
						} else {
								Common.Cache.Game.Coin += Item05.ItemPrice;
						}
				}

		

				if (Item06.Selected) {
						Item06.Selected = false;
						Item06.toggle.isOn = false;
		
						if (Item06.freeSelect) {
								Item06.freeSelect = false;
								Common.Cache.Game.HaveItem06 ++;
						} else {
								Common.Cache.Game.Coin += Item06.ItemPrice;
						}
				}
				if (Item07.Selected) {
						Item07.Selected = false;
						Item07.toggle.isOn = false;
		
						if (Item07.freeSelect) {
								Item07.freeSelect = false;
								Common.Cache.Game.HaveItem07 ++;
						} else {
								Common.Cache.Game.Coin += Item07.ItemPrice;
						}
				}

				// Header and item labels are refreshed once, after all refunds.
				headerController.UpdateHeaderAll ();
				updateAllItem ();

		}	

		void ShopButtonOnClick()
		{
				Log.D ("ShopButtonOnClick");

				// Requires an AppCManager on the "MenuUIManager" object.
				GameObject.Find ("MenuUIManager").GetComponent<AppCManager > ().OpenShopView ();

		}

		/// <summary>
		/// With val on and an owned unit, that unit is taken through the ref count. Otherwise coins
		/// are deducted if enough, e.g. 2500 coins for a 2000 item leaves 500. With 1500 the toggle
		/// is switched back off. With val off, a selected item gets its unit or coins back. The
		/// forced isOn = false re-enters this method with val false while Selected is false, so
		/// nothing is refunded.
		/// </summary>
		void SetSelectedItem(ItemButton itembtn, ref int haveitem, bool val)
		{ 
				if (val) {
						if (haveitem > 0) {
								haveitem--;
								itembtn.freeSelect = true;
								itembtn.Selected = true;
						} else {
								if (Common.Cache.Game.Coin >= itembtn.ItemPrice) {
										TotalItemPrice += itembtn.ItemPrice;
										Common.Cache.Game.Coin -= itembtn.ItemPrice;
										itembtn.Selected = true;
								} else {
										itembtn.toggle.isOn = false;
										itembtn.Selected = false;
								}
						}
				} else {
						if (itembtn.Selected) {
								if (itembtn.freeSelect) {
										itembtn.freeSelect = false;
										haveitem++;
								} else {
										TotalItemPrice -= itembtn.ItemPrice;
										Common.Cache.Game.Coin += itembtn.ItemPrice;
								}
						}

						itembtn.Selected = false;
				}

				// The description only changes when the item ends up selected; deselecting leaves
				// the previous text.
				if (itembtn.Selected) {
						txtDesc.text = itembtn.Description;
				}

				headerController.UpdateHeaderAll ();

				updateAllItem ();

		}

		/// <summary>
		/// The coin icon under the label is hidden while the player owns units and shown when the
		/// price is displayed.
		/// </summary>
		void updateItem(ItemButton itmbtn , int havenum) {


				if ( havenum > 0 ) {
						itmbtn.txtobj.text = string.Format("x{0}",havenum);
						Image coin = itmbtn.txtobj.GetComponentInChildren<Image>();
						if( coin != null)
								coin.enabled = false;
				} else {
						itmbtn.txtobj.text = string.Format("{0:0,000}",itmbtn.ItemPrice);
						Image coin = itmbtn.txtobj.GetComponentInChildren<Image>();
						if( coin != null)
								coin.enabled = true;
				}
				
				// Interactability is recomputed only for unselected items. A selected item keeps
				// its last value, true when it was picked, so it can still be turned off after
				// coins fall below its price.
				if (!itmbtn.Selected) {
						if(itmbtn.ItemPrice > Common.Cache.Game.Coin && havenum <= 0)
								itmbtn.Enabled = false;
						else
								itmbtn.Enabled = true;
				}
				
				itmbtn.Btn.interactable = itmbtn.Enabled;
				
		}

		/// <summary>
		/// Public entry to the same refund as RestoreHolder.
		/// </summary>
		public void UnselectAllItem()
		{


				RestoreHolder ();
		}

		/// <summary>
		/// Counts are read from the cache, so call this after any change to coins or owned items.
		/// </summary>
		public void updateAllItem()
		{
				updateItem (Item01, Common.Cache.Game.HaveItem01 );
				updateItem (Item02, Common.Cache.Game.HaveItem02 );
				updateItem (Item03, Common.Cache.Game.HaveItem03 );
				updateItem (Item05, Common.Cache.Game.HaveItem05 );
				updateItem (Item06, Common.Cache.Game.HaveItem06 );
				updateItem (Item07, Common.Cache.Game.HaveItem07 );

				Log.D ("updateAllItem!");
		}

		/// <summary>
		/// Each handler passes its cache count by ref, so SetSelectedItem changes the
		/// Common.Cache.Game field directly; ref requires these to be fields, not properties.
		/// </summary>
		void Item01ButtonOnClick(bool val)
		{
				SetSelectedItem (Item01, ref Common.Cache.Game.HaveItem01, val);
		}
		void Item02ButtonOnClick(bool val)
		{
				SetSelectedItem (Item02, ref Common.Cache.Game.HaveItem02, val);
		}
		void Item03ButtonOnClick(bool val)
		{
				SetSelectedItem (Item03, ref Common.Cache.Game.HaveItem03, val);
		}
		
		void Item05ButtonOnClick(bool val)
		{

				SetSelectedItem (Item05, ref Common.Cache.Game.HaveItem05, val);		

		}
		void Item06ButtonOnClick(bool val)
		{

				SetSelectedItem (Item06, ref Common.Cache.Game.HaveItem06, val);	

		}
		void Item07ButtonOnClick(bool val)
		{
				
				SetSelectedItem (Item07, ref  Common.Cache.Game.HaveItem07, val);	
				
		}


		/// <summary>
		/// Level is floored at 1, so the Growth index Level−1 is never negative; cached level 0
		/// uses Growth[0]. Items are flagged 1 from each item button's child Toggle state rather
		/// than from Selected. Players and Game are both saved, so coin and unit spending during
		/// selection is persisted.
		/// </summary>
		void SetPlayerStatus()
	{
				PlayerStatus setdata = new PlayerStatus ();
				setdata.Level = Mathf.Max (1, Common.Cache.Players.Level);
				setdata.Experience = Common.Cache.Players.Experience;
				setdata.Health = Common.Cache.Tables.Growth [setdata.Level - 1].Health;
				setdata.Attack = Common.Cache.Tables.Growth [setdata.Level - 1].Attack;

				// The chosen stage is committed to the cache only here.
				Common.Cache.SelectedStage = selectedStage;
		
				if (Item01.Btn.GetComponentInChildren <Toggle> ().isOn) {
						setdata.Holder.Item01 = 1;
				}
		
				if (Item02.Btn.GetComponentInChildren <Toggle> ().isOn) {
						setdata.Holder.Item02 = 1;
				}
		
				if (Item03.Btn.GetComponentInChildren <Toggle> ().isOn) {
						setdata.Holder.Item03 = 1;
				}

				if (Item05.Btn.GetComponentInChildren <Toggle> ().isOn) {
						setdata.Holder.Item05 = 1;
				}
		
				if (Item06.Btn.GetComponentInChildren <Toggle> ().isOn) {
						setdata.Holder.Item06 = 1;
				}
				if (Item07.Btn.GetComponentInChildren <Toggle> ().isOn) {
						setdata.Holder.Item07 = 1;
				}

				Debug.LogError (setdata);



				Common.Cache.Players.Copy (setdata);
				Common.Cache.Players.Save ();
				Common.Cache.Game.Save ();
		}
		
}
