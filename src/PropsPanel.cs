/*
 * Builds and switches the pages of a shop panel: score packs, VIP levels, props and the player's
 * own props. Awake caches the panel's child widgets in the static PropsUI and wires the close
 * button and four tab toggles. Each toggle shows one of the Go_Props pages and hides the rest.
 * CreatePropsInfo parses comma-separated records held in GlobalClass into its parallel arrays and
 * clones a template row for each record into the matching page's Grid. It fills in labels, sprites
 * and the buy-button controller fields. The static lists collect the created rows so other code
 * can reach them.
 */
using UnityEngine;
using System.Collections.Generic;

public class PropsPanel : MonoBehaviour
{
    /// <summary>
    /// Shared widget cache filled by Awake, so the static handlers and CreatePropsInfo need Awake
    /// to have run first.
    /// </summary>
    public static UIElement_Phone.PropsElement PropsUI = new UIElement_Phone.PropsElement();

    /// <summary>
    /// Every row cloned by CreatePropsInfo across all three pages; nothing here removes entries, so
    /// each further call appends another full set.
    /// </summary>
    public static List<GameObject> BuyButtonList = new List<GameObject>();

    /// <summary>
    /// Buy buttons of the prop rows only, in creation order; this order differs from the record
    /// index when records are skipped, so each button also stores the record index itself.
    /// </summary>
    public static List<GameObject> List_BtnBuyProps = new List<GameObject>();
    /// <summary>
    /// Tip label of each prop row, in the same order as List_BtnBuyProps.
    /// </summary>
    public static List<GameObject> List_Label_Tips = new List<GameObject>();
    void Awake()
    {
        PropsUI.Go_PropsPanel = this.gameObject;
        PropsUI.Go_PropsPanel.SetActive(false);

        // Pages by index: 0 score packs, 1 VIP, 2 props, 3 own props with the loudspeaker and
        // lucky counters.
        PropsUI.Go_Props = new GameObject[4];
        for (int i = 0; i < PropsUI.Go_Props.Length; i++)
        {
            PropsUI.Go_Props[i] = PropsUI.Go_PropsPanel.transform.Find("Props" + i).gameObject;
            PropsUI.Go_Props[i].SetActive(false);
        }

        PropsUI.Label_Props_NickName = PropsUI.Go_PropsPanel.transform.Find("Label_Props_NickName").GetComponent<UILabel>();
        
        PropsUI.Label_Props_TotalScore = PropsUI.Go_PropsPanel.transform.Find("Label_Props_TotalScore").GetComponent<UILabel>();

        PropsUI.Toggle_MyProps = PropsUI.Go_PropsPanel.transform.Find("Toggle_MyProps").GetComponent<UIToggle>();
        PropsUI.Toggle_GameProps = PropsUI.Go_PropsPanel.transform.Find("Toggle_GameProps").GetComponent<UIToggle>();
        PropsUI.Toggle_GameScore = PropsUI.Go_PropsPanel.transform.Find("Toggle_GameScore").GetComponent<UIToggle>();
        PropsUI.Toggle_GameVIP = PropsUI.Go_PropsPanel.transform.Find("Toggle_GameVIP").GetComponent<UIToggle>();
        // Row templates. The minus, add and buy buttons cached below belong to the BuyPropsInfo
        // template itself, not to its clones.
        PropsUI.Go_BuyPropsInfo = PropsUI.Go_PropsPanel.transform.Find("BuyPropsInfo").gameObject;

        PropsUI.Btn_MinusPropsAccount = PropsUI.Go_BuyPropsInfo.transform.Find("Btn_MinusPropsAccount").gameObject;
        PropsUI.Btn_AddPropsAccount = PropsUI.Go_BuyPropsInfo.transform.Find("Btn_AddPropsAccount").gameObject;
        PropsUI.Btn_BuyProps_Score = PropsUI.Go_BuyPropsInfo.transform.Find("Btn_BuyProps_Score").gameObject;


        PropsUI.Go_BuyScoreInfo = PropsUI.Go_PropsPanel.transform.Find("BuyScoreInfo").gameObject;
        PropsUI.Go_BuyVIPInfo = PropsUI.Go_PropsPanel.transform.Find("BuyVIPInfo").gameObject;

        PropsUI.Btn_CloseProps = PropsUI.Go_PropsPanel.transform.Find("Btn_CloseProps").gameObject;
        PropsUI.Label_LoudSpeakerAmount = PropsUI.Go_PropsPanel.transform.Find("Props3/Label_LoudSpeakerAmount").GetComponent<UILabel>();
        PropsUI.Label_LuckyAmount = PropsUI.Go_PropsPanel.transform.Find("Props3/Label_LuckyAmount").GetComponent<UILabel>();


        UIEventListener.Get(PropsUI.Btn_CloseProps).onClick = OnBtn_ClosePropsClick;

        UIEventListener.Get(PropsUI.Toggle_MyProps.gameObject).onClick = OnToggle_MyPropsClick;
        UIEventListener.Get(PropsUI.Toggle_GameProps.gameObject).onClick = OnToggle_GamePropsClick;
        UIEventListener.Get(PropsUI.Toggle_GameScore.gameObject).onClick = OnToggle_GameScoreClick;
        UIEventListener.Get(PropsUI.Toggle_GameVIP.gameObject).onClick = OnToggle_GameVIPClick;
    }

    public static void OnToggle_GameScoreClick(GameObject go)
    {
        PropsUI.Go_Props[0].SetActive(true);
        PropsUI.Go_Props[1].SetActive(false);
        PropsUI.Go_Props[2].SetActive(false);
        PropsUI.Go_Props[3].SetActive(false);
    }

    public static void OnToggle_GameVIPClick(GameObject _go)
    {
        PropsUI.Go_Props[1].SetActive(true);
        PropsUI.Go_Props[0].SetActive(false);
        PropsUI.Go_Props[2].SetActive(false);
        PropsUI.Go_Props[3].SetActive(false);
    }

    public static void OnToggle_GamePropsClick(GameObject go)
    {
        PropsUI.Go_Props[2].SetActive(true);
        PropsUI.Go_Props[0].SetActive(false);
        PropsUI.Go_Props[1].SetActive(false);
        PropsUI.Go_Props[3].SetActive(false);
    }

    public static void OnToggle_MyPropsClick(GameObject go)
    {
        PropsUI.Go_Props[3].SetActive(true);
        PropsUI.Go_Props[0].SetActive(false);
        PropsUI.Go_Props[1].SetActive(false);
        PropsUI.Go_Props[2].SetActive(false);
    }

    public static void OnBtn_ClosePropsClick(GameObject go)
    {
        PropsUI.Go_PropsPanel.SetActive(false);
        // Only in the scene named 3_BSFB does closing also call isTrusteeship on the game panel
        // controller.
        if (Application.loadedLevelName == "3_BSFB")
        {
            GamePanelController_Phone.gamepanelcontroller.isTrusteeship();
        }
    }

    /// <summary>
    /// 创建预置体，并且更改预置体的数值
    /// </summary>
    public static void CreatePropsInfo()
    {
        #region "道具预置体的创建"
        // Each record is split on commas. Empty fields are dropped rather than kept, so later
        // fields move up one place, and a record with fewer than five fields throws. The target
        // arrays must be at least as long as Str_PropsGroup.
        for (int i = 0; i < GlobalClass.GameClass.Str_PropsGroup.Length; i++)
        {
            GlobalClass.GameClass.str_listData[i] = GlobalClass.GameClass.Str_PropsGroup[i].Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

            GlobalClass.GameClass.str_PropsId[i] = GlobalClass.GameClass.str_listData[i][0];
            GlobalClass.GameClass.str_PropsPrices[i] = GlobalClass.GameClass.str_listData[i][1];
            GlobalClass.GameClass.str_PropsType[i] = GlobalClass.GameClass.str_listData[i][2];
            GlobalClass.GameClass.str_PropsName[i] = GlobalClass.GameClass.str_listData[i][3];
            GlobalClass.GameClass.str_PropsVIPPrices[i] = GlobalClass.GameClass.str_listData[i][4];


            // Only IDs below 100 get a row, but all records are still parsed into the arrays.
            // Example: "1,50,0,Horn,40" gives ID 1, price 50, type 0, name Horn and VIP price 40,
            // and a row showing both prices with the LoudSpeaker sprite. int.Parse throws on a
            // non-numeric ID.
            if (int.Parse(GlobalClass.GameClass.str_PropsId[i]) < 100)
            {
                // Reparenting, then zeroing localPosition and setting a unit localScale, places
                // each clone at the grid origin in the grid's own scale.
                GameObject go = (GameObject)Instantiate(PropsUI.Go_BuyPropsInfo.gameObject, PropsUI.Go_BuyPropsInfo.transform.localPosition, Quaternion.identity);
                BuyButtonList.Add(go);
                go.transform.parent = PropsUI.Go_Props[2].transform.Find("Grid");
                go.transform.localPosition = Vector3.zero;
                //名字图片等资源的更改

                go.transform.Find("Label_Prices").GetComponent<UILabel>().text = "价格：" + GlobalClass.GameClass.str_PropsPrices[i] + "点   VIP价格:" + GlobalClass.GameClass.str_PropsVIPPrices[i] + "点";
                go.transform.Find("Label_Name").GetComponent<UILabel>().text = GlobalClass.GameClass.str_PropsName[i];
                List_Label_Tips.Add(go.transform.Find("Label_Tips").gameObject);
                go.transform.localScale = Vector3.one;

                GameObject goByBuy = go.transform.Find("Btn_BuyProps_Score").gameObject;
                // int_index is the record index i, so the button can find its entry in the
                // GlobalClass arrays even when records with ID 100 or more leave gaps.
                goByBuy.GetComponent<BuyPropsController_Phone>().int_index = i;
                goByBuy.GetComponent<BuyPropsController_Phone>().double_PropsPrie = System.Convert.ToDouble(GlobalClass.GameClass.str_PropsPrices[i]);
                List_BtnBuyProps.Add(goByBuy);

                // ID 1 gets the loudspeaker sprite; every other ID, 2 included, gets the lucky
                // card sprite.
                if (GlobalClass.GameClass.str_PropsId[i] == "1")
                {
                    //LoudSpeakerSprite
                    go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "LoudSpeaker";
                }
                else if (GlobalClass.GameClass.str_PropsId[i] == "2")
                {
                    go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "LuckCard";
                }
                else
                {
                    go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "LuckCard";
                }
            }
        }
        #endregion

        #region  "购买游戏币预置体的创建"
        for (int i = 0; i < GlobalClass.GameClass.Str_ScoreGroup.Length; i++)
        {
            // Score records are parsed in a first pass, with fields in the order ID, price, name,
            // type. Example: "3,6,600,1" shows 600 with the points suffix, price 6 with the
            // diamond text, and sprite Coin03.
            GlobalClass.GameClass.str_listData2[i] = GlobalClass.GameClass.Str_ScoreGroup[i].Split(new char[] { ',' }, System.StringSplitOptions.RemoveEmptyEntries);

            GlobalClass.GameClass.str_ScoreId[i] = GlobalClass.GameClass.str_listData2[i][0];
            GlobalClass.GameClass.str_ScorePrices[i] = GlobalClass.GameClass.str_listData2[i][1];
            GlobalClass.GameClass.str_ScoreName[i] = GlobalClass.GameClass.str_listData2[i][2];
            GlobalClass.GameClass.str_ScoreType[i] = GlobalClass.GameClass.str_listData2[i][3];
        }
        // A score row is made for every record, with no ID filter like the one props have.
        for (int i = 0; i < GlobalClass.GameClass.Str_ScoreGroup.Length; i++)
        {
            GameObject go = (GameObject)Instantiate(PropsUI.Go_BuyScoreInfo.gameObject, Vector3.zero, Quaternion.identity);
            BuyButtonList.Add(go);
            go.transform.parent = PropsUI.Go_Props[0].transform.Find("Grid");
            go.transform.localPosition = Vector3.zero;
            //名字图片等资源的更改
            go.transform.Find("Label_Name").GetComponent<UILabel>().text = GlobalClass.GameClass.str_ScoreName[i] + "点数";
            go.transform.Find("Label_Prices").GetComponent<UILabel>().text = "价格：" + GlobalClass.GameClass.str_ScorePrices[i] + GlobalClass.SDKType.strShowDiamond;


            go.transform.localScale = Vector3.one;
            go.transform.Find("Btn_BuyProps_Score").GetComponent<BuyScoreController_Phone>().int_index = i;
            // str_prices receives the name field and str_Money the price field.
            go.transform.Find("Btn_BuyProps_Score").GetComponent<BuyScoreController_Phone>().str_prices = GlobalClass.GameClass.str_ScoreName[i];
            go.transform.Find("Btn_BuyProps_Score").GetComponent<BuyScoreController_Phone>().str_Money = GlobalClass.GameClass.str_ScorePrices[i];

            // IDs 1 to 4 map to Coin01 to Coin04; any other ID uses Coin05.
            if (GlobalClass.GameClass.str_ScoreId[i] == "1")
            {
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Coin01";
            }
            else if (GlobalClass.GameClass.str_ScoreId[i] == "2")
            {
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Coin02";
            }
            else if (GlobalClass.GameClass.str_ScoreId[i] == "3")
            {
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Coin03";

            }
            else if (GlobalClass.GameClass.str_ScoreId[i] == "4")
            {
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Coin04";

            }
            else
            {
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Coin05";

            }
        }

        #endregion

        #region "购买VIP预置体的创建"
        // The VIP name, price and ID arrays are indexed by the same i, so each must be at least as
        // long as str_VIPInfo_Group.
        for (int i = 0; i < GlobalClass.TaskClass.str_VIPInfo_Group.Length; i++)
        {
            GameObject go = (GameObject)Instantiate(PropsUI.Go_BuyVIPInfo.gameObject, PropsUI.Go_BuyVIPInfo.transform.localPosition, Quaternion.identity);
            BuyButtonList.Add(go);
            go.transform.parent = PropsUI.Go_Props[1].transform.Find("Grid");
            //名字图片等资源的更改
            go.transform.Find("Label_Name").GetComponent<UILabel>().text = GlobalClass.TaskClass.str_VIPName_Group[i];
            go.transform.Find("Label_Prices").GetComponent<UILabel>().text = "价格：" + GlobalClass.TaskClass.str_VIPPrice[i] + GlobalClass.SDKType.strShowDiamond;
            go.transform.localScale = Vector3.one;
            go.transform.localPosition = Vector3.zero;
            //更改购买VIP时的数据
            go.transform.Find("Btn_BuyVIP").GetComponent<BuyVIPController_Phone>().str_VIPId = GlobalClass.TaskClass.str_VIPID_Group[i];
            go.transform.Find("Btn_BuyVIP").GetComponent<BuyVIPController_Phone>().str_VIPPrice = GlobalClass.TaskClass.str_VIPPrice[i];

            // Only the first three rows get a sprite; later rows keep the template's sprite.
            if (i == 0)
            {
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Props_VIP01";
            }
            else if (i == 1)
            {
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Props_VIP02";
            }
            else if (i == 2)
            {
                go.transform.Find("Sprite").GetComponent<UISprite>().spriteName = "Props_VIP03";
            }
        }
        #endregion

        // The three grids are enabled only after all rows exist; no grid on page 3 is touched
        // here.
        PropsUI.Go_Props[0].transform.Find("Grid").GetComponent<UIGrid>().enabled = true;
        PropsUI.Go_Props[1].transform.Find("Grid").GetComponent<UIGrid>().enabled = true;
        PropsUI.Go_Props[2].transform.Find("Grid").GetComponent<UIGrid>().enabled = true;
    }
}
