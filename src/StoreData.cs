/*
 * Holds the store's fixed catalog, all filled in the constructor: eight money packs, eight item
 * packs and five rewards. It also keeps a store panel reference that is refreshed when set. The
 * getters hand back the arrays themselves, so every caller shares the same entries.
 */
using UnityEngine;
using NetWork;
public class StoreData
{
     StorePanelUI mUI;
     /// <summary>
     /// The element-by-element writes below need MoneyData, ItemData and RewardData to be structs;
     /// with classes, each element would start null.
     /// </summary>
     MoneyData[] mMoneys;
     ItemData[] mItems;
     RewardData[] mRewards;

    public StoreData()
    {
        // Each product ID repeats the amount and price set beside it: index 0 is "Money-138000-6"
        // with money 138000 and price 6.
        mMoneys = new MoneyData[8];
        // fill in money data////////////
        {			
            mMoneys[0].price = 6;
            mMoneys[0].productID = "Money-138000-6";
            mMoneys[0].money = 138000;
			mMoneys[0].image = "TB_JB1";

            mMoneys[1].price = 12;
            mMoneys[1].productID = "Money-280000-12";
			mMoneys[1].money = 280000;
			mMoneys[1].image = "TB_JB2";

            mMoneys[2].price = 18;
            mMoneys[2].productID = "Money-450000-18";
			mMoneys[2].money = 450000;
			mMoneys[2].image = "TB_JB3";

            mMoneys[3].price = 30;
            mMoneys[3].productID = "Money-780000-30";
			mMoneys[3].money = 780000;
			mMoneys[3].image = "TB_JB4";

            mMoneys[4].price = 68;
            mMoneys[4].productID = "Money-1800000-68";
			mMoneys[4].money = 1800000;
			mMoneys[4].image = "TB_JB5";

            mMoneys[5].price = 128;
            mMoneys[5].productID = "Money-3500000-128";
			mMoneys[5].money = 3500000;
			mMoneys[5].image = "TB_JB6";

            mMoneys[6].price = 198;
            mMoneys[6].productID = "Money-5500000-198";
			mMoneys[6].money = 5500000;
			mMoneys[6].image = "TB_JB7";

            mMoneys[7].price = 328;
            mMoneys[7].productID = "Money-9500000-328";
			mMoneys[7].money = 9500000;
			mMoneys[7].image = "TB_JB8";
        }
        /////////////////////////////////

        mItems = new ItemData[8];
        // fill in item data /////////////////

        {
                // Item packs use the priece field. Indexes 0–2 share one image, and indexes 3–7
                // share another.
                mItems[0].priece = 6;
                mItems[0].productID = "Horn-12-6";
                mItems[0].Desc = "12个小喇叭" ;
                mItems[0].num = 12;
				mItems[0].image = "BTN_LBAN";

                mItems[1].priece = 18;
                mItems[1].productID = "Horn-40-18";
                mItems[1].Desc = "40个小喇叭";
                mItems[1].num = 40;
				mItems[1].image = "BTN_LBAN";

                mItems[2].priece = 30;
                mItems[2].productID = "Horn-75-30";
                 mItems[2].Desc = "75个小喇叭";
                mItems[2].num = 75;
				mItems[2].image = "BTN_LBAN";
					
                mItems[3].priece = 6;
                mItems[3].productID = "Doublecard-24-6";
                mItems[3].Desc = "24个双倍卡";
                mItems[3].num = 24;
				mItems[3].image = "gd (45)";
					

                mItems[4].priece = 18;
                mItems[4].productID = "Doublecard-90-18";
                mItems[4].Desc = "90个双倍卡";
                mItems[4].num = 90;
				mItems[4].image = "gd (45)";
					

                mItems[5].priece = 30;
                mItems[5].productID = "Doublecard-180-30";
                mItems[5].Desc = "180个双倍卡";
                mItems[5].num = 180;
				mItems[5].image = "gd (45)";

                mItems[6].priece = 68;
                mItems[6].productID = "Doublecard-480-68";
                mItems[6].Desc = "480个双倍卡";
                mItems[6].num = 480;
				mItems[6].image = "gd (45)";

                mItems[7].priece = 128;
                mItems[7].productID = "Doublecard-1000-128";
                mItems[7].Desc = "1000个双倍卡";
                mItems[7].num = 1000;
				mItems[7].image = "gd (45)";
        }
        ////////////////////////
        mRewards = new RewardData[5];
        //fill in rewards data/////////////////
        {
            // Rewards carry no price. num rises from 500 to 275000, and id runs 3 to 7 rather than
            // following the array index.
            mRewards[0].desc = "10元话费充值卡";
            mRewards[0].id = 3;
            mRewards[0].num = 500;
			mRewards[0].image = "10KA";

            mRewards[1].desc = "30元话费充值卡";
            mRewards[1].id = 4;
            mRewards[1].num = 1500;
			mRewards[1].image = "30KA";


            mRewards[2].desc = "100元话费充值卡";
            mRewards[2].id = 5;
            mRewards[2].num = 5000;
			mRewards[2].image = "100KA";

            mRewards[3].desc = "富士 拍立得";
            mRewards[3].id = 6;
            mRewards[3].num = 35000;
			mRewards[3].image = "ZXJ";

            mRewards[4].desc = "GALAXY Note4";
            mRewards[4].id = 7;
            mRewards[4].num = 275000;
			mRewards[4].image = "Note4";
        }
		////////////////////
    }

	public void SetUI(StorePanelUI ui)
    {
        // Refreshes at once so an attached panel shows the catalog; null just detaches it.
        mUI = ui;
        if (mUI != null)
        {
            mUI.UpdateUI();
        }
    }

    public MoneyData[] GetMoneyData()
    {
        // Returns the internal array, not a copy.
        return mMoneys;
    }

    public ItemData[] GetItemData()
    {
        return mItems;
    }

    public RewardData[] GetRewardData()
    {
        return mRewards;
    }
}
