/*
 * Defines the in-app purchase catalogue and what each purchase grants. ShopEntry turns a reward
 * dictionary into gold, health, mystery and double-coin totals, and looks up its price in Tiers by
 * tier number. ShopDictionaries' static constructor merges the all-versions and v1 catalogues into
 * one lookup keyed by product ID. OnConsumeMethods.Consume first fires ShopController's
 * OnAnyPurchace callback and then calls Perform on the entry. Perform stores a timestamp, applies
 * each reward through the static helpers that change and save GameSettings, and sends tracking
 * events.
 */
namespace Shop
{
    using System.Collections.Generic;
    using ExtensionMethods;
    using UnityEngine;

    public class ShopEntry
    {
        /// <summary>
        /// Key into Tiers.fromIOS. A tier with no entry there, such as 11, makes price throw.
        /// </summary>
        private int tier;
        private int gold;
        private int mystery;
        private int health;
        private int doublecoin;

        public string title;
        public Promotion promotion;
        /// <summary>
        /// Every reward pair is passed to iapRewards.AddItem, including keys such as "keys" that
        /// feed none of the four counters.
        /// </summary>
        public IapRewards iapRewards = new IapRewards();

        public ShopEntry(int tier, string title, Dictionary<string, int> rewards, Promotion promotion = null)
        {
            this.tier = tier;
            this.title = title;
            this.promotion = promotion;
            gold = 0;
            health = 0;
            mystery = 0;
            doublecoin = 0;

            // Reward names must match exactly, for example "double coin" with its space. For Gold
            // Trailer, {gold 500000, keys 30, mystery_bonus 1} gives gold 500000 and mystery 1,
            // with health and doublecoin left at 0.
            foreach (var reward in rewards.Keys)
            {
                iapRewards.AddItem(reward, rewards[reward]);
                if (reward == "gold")
                {
                    gold += rewards[reward];
                }
                if (reward == "mystery_bonus")
                {
                    mystery += rewards[reward];
                }
                if (reward == "health")
                {
                    health += rewards[reward];
                }
                if (reward == "double coin")
                {
                    doublecoin += rewards[reward];
                }
            }
        }

        public int GoldAmount
        {
            get { return gold; }
        }

        public int HealthAmount
        {
            get { return health; }
        }

        public int MysteryAmount
        {
            get { return mystery; }
        }

        public int DoubleCoin
        {
            get { return doublecoin; }
        }

        public class Promotion
        {
            public int promotionDay;
            /// <summary>
            /// The parameterless constructor keeps {5, 10}. The params constructor replaces the
            /// array, so calling it with only a day leaves an empty array.
            /// </summary>
            public int[] promotionIntervals = { 5, 10 };

            public Promotion() {}

            public Promotion(int promotionDay, params int[] promotionIntervals)
            {
                this.promotionDay = promotionDay;
                this.promotionIntervals = promotionIntervals;
            }
        }

        /// <summary>
        /// Price is resolved on each read. For tier 5 this gives 4.99 dollars and 3.99 euros.
        /// </summary>
        public DolarEuro price
        {
            get { return Tiers.fromIOS[tier]; }
        }

        public void Perform()
        {
            // Stored as DateTime.ToBinary text, so readers need long.Parse followed by
            // DateTime.FromBinary to get the time back.
            PlayerPrefs.SetString("DontBuyFor", System.DateTime.Now.ToBinary().ToString());
            SingletonBehaviour<EventTrackManager>.instance.Send_Dont_Buy_For();

            // Double coin and mystery trigger only on a value of exactly 1, while gold and health
            // trigger on any positive amount.
            if (doublecoin == 1)
            {
                OnConsumeMethods.DoubleCoin();
            }

            if (gold > 0)
            {
                OnConsumeMethods.Buy(gold);
            }

            if (mystery == 1)
            {
                OnConsumeMethods.MysteryBox();
            }

            if (health > 0)
            {
                OnConsumeMethods.Health(health);
            }

            // Sends one combined event when both gold and health are granted, and separate events
            // otherwise. Smart Deal (health 15, no gold) therefore sends only the health event,
            // using ShopController's last_bought_item.
            if (gold > 0 && health > 0)
            {
                SingletonBehaviour<EventTrackManager>.instance.BuyComboPack();
            }
            else
            {
                if (gold > 0)
                {
                    SingletonBehaviour<EventTrackManager>.instance.BuyGold();
                }

                if (health > 0)
                {
                    SingletonBehaviour<EventTrackManager>.instance.BuyHealth_HardCurrency(SingletonBehaviour<ShopController>.instance.
                                                                                     last_bought_item);
                }
            }
        }
    }

    public class DolarEuro
    {
        /// <summary>
        /// Two prices in different currencies for the same tier, stored as doubles.
        /// </summary>
        public double euro_d;
        public double dolar_d;

        public DolarEuro(double _dolar, double _euro)
        {
            dolar_d = _dolar;
            euro_d = _euro;
        }

        public string dolar
        {
            // F2 rounds to two decimals using the current culture's separator, so 0.99 becomes
            // "0.99" followed by GameSettings.DolarString.
            get { return dolar_d.ToString("F2") + GameSettings.DolarString; }
        }

        public string euro
        {
            get { return euro_d.ToString("F2") + GameSettings.EuroString; }
        }
    }

    public class Tiers
    {
        /// <summary>
        /// Keys are tier numbers and are not contiguous. Entry order does not affect lookup, since
        /// 13 follows 14, but a repeated key would make type initialisation throw.
        /// </summary>
        public static Dictionary<int, DolarEuro> fromIOS = new Dictionary<int, DolarEuro>{
                    { 1,  new DolarEuro( 0.99 , 0.79)  },
                    { 2,  new DolarEuro( 1.99 , 1.59)  },
                    { 3,  new DolarEuro( 2.99 , 2.39)  },
                    { 4,  new DolarEuro( 3.99 , 2.99)  },
                    { 5,  new DolarEuro( 4.99 , 3.99)  },
                    { 6,  new DolarEuro( 5.99 , 4.99)  },
                    { 7,  new DolarEuro( 6.99 , 5.49)  },
                    { 8,  new DolarEuro( 7.99 , 5.99)  },
                    { 9,  new DolarEuro( 8.99 , 6.99)  },
                    { 10, new DolarEuro( 9.99 , 7.99)  },
                    { 12, new DolarEuro( 11.99 ,9.99) },
                    { 14, new DolarEuro( 13.99 ,9.99) },
                    { 13, new DolarEuro( 12.99 ,10.49) },
                    { 18, new DolarEuro( 17.99 ,14.49) },
                    { 20, new DolarEuro( 19.99 ,15.99) },
                    { 22, new DolarEuro( 21.99 ,17.99) },
                    { 29, new DolarEuro( 28.99 ,22.99) },
                    { 52, new DolarEuro( 59.99 ,44.99) },
                    { 48, new DolarEuro( 47.99 ,37.99) },
                    { 59, new DolarEuro( 94.99 ,74.99) },
                    { 60, new DolarEuro( 99.99 ,79.99) }
                    };
    }

    public class ShopDictionaries
    {
        /// <summary>
        /// Public and mutable. It stays empty until the static constructor below has run.
        /// </summary>
        public static Dictionary<string, ShopEntry> shopDictionary_ForCurrentVersion = new Dictionary<string, ShopEntry>();
        private static Dictionary<string, ShopEntry> onPurchaseV1 = new Dictionary<string, ShopEntry> {
                    {"v1_pocket_change", new ShopEntry(2,  "Pocket Change",  new Dictionary<string, int>() {{"gold", 30000 }})},
                    {"v1_gold_stack",    new ShopEntry(3,  "Gold Stack",     new Dictionary<string, int>() {{"gold", 50000 }})},
                    {"v1_trunk_full_of_gold", new ShopEntry(5,  "Trunk Full Of Gold",new Dictionary<string, int>() {{"gold", 125000 }})},
                    {"v1_gold_safe",     new ShopEntry(10, "Gold Safe",      new Dictionary<string, int>() {{"gold", 250000 },{"keys", 10}})},
                    {"v1_gold_trailer",  new ShopEntry(20, "Gold Trailer",   new Dictionary<string, int>() {{"gold", 500000 }, {"keys", 30}, {"mystery_bonus", 1} })},
                    {"v1_gold_vault",    new ShopEntry(48, "Gold Vault",     new Dictionary<string, int>() {{"gold", 1000000 }, {"keys", 100}, {"mystery_bonus", 1} })}
                };

        private static Dictionary<string, ShopEntry> onPurchaseAllVersions = new Dictionary<string, ShopEntry>{
                    {"double_1",   new ShopEntry(6,  "Double Coin",   new Dictionary<string, int>() {{"double coin",1}})},
                    {"mb",         new ShopEntry(12, "Mystery Box",   new Dictionary<string, int>() {{"mystery_bonus", 1}})},
                    {"smart_deal", new ShopEntry(18, "Smart Deal",    new Dictionary<string, int>() {{"mystery_bonus", 1}, {"health", 15}, {"double coin",1} })},
                    {"hp_1",       new ShopEntry(5,  "A Few Lives",   new Dictionary<string, int>() {{"health", 20 }})},
                    {"hp_2",       new ShopEntry(10, "Mini Bonus",    new Dictionary<string, int>() {{"health", 50 }})},
                    {"hp_3",       new ShopEntry(20, "Big Bonus",     new Dictionary<string, int>() {{"health", 100 }})}
                };

        /// <summary>
        /// Runs before first use of any ShopDictionaries static member, after the field
        /// initialisers have built both source catalogues. AddRange keeps the first value for a
        /// duplicate key, so all-versions entries would win over v1 entries with the same ID. With
        /// no overlap, the merged dictionary holds 12 products.
        /// </summary>
        static ShopDictionaries()
        {
            shopDictionary_ForCurrentVersion.AddRange(onPurchaseAllVersions);

            shopDictionary_ForCurrentVersion.AddRange(onPurchaseV1);            
        }
    }

    public class OnConsumeMethods
    {

        /// <summary>
        /// Marks the player as paid, then persists both the mystery data and the general settings.
        /// </summary>
        public static void SaveAndTurnOffAdverts()
        {
            GameSettings.IsPaidUser = true;

            GameSettings.saveMyster();
            GameSettings.Save();
        }

        /// <summary>
        /// Adds the amount to Cash, marks the player as paid and saves through
        /// SaveAndTurnOffAdverts. It then refreshes the menu total, so 30000 for Pocket Change
        /// raises Cash by 30000.
        /// </summary>
        public static void Buy(int cash)
        {
            GameSettings.Cash += cash;
            GameSettings.IsPaidUser = true;
            SaveAndTurnOffAdverts();
            SingletonBehaviour<_Menu_LeveL_EventDispatcher>.instance.UpdateTotal_Score();
        }

        /// <summary>
        /// Sets every mystery flag, saves, then grants 100000 Cash through Buy and adds 10 shield
        /// and 10 health. The nitro bonus depends on the scene. In the main menu it enables extras
        /// on the current car and adds 40 to GameSettings.nitro; otherwise it refreshes the GUI
        /// mystery display and adds 10000 to the player's live Nitro.
        /// </summary>
        public static void MysteryBox()
        {
            GameSettings.phantom = 1;
            GameSettings.likeASir = 1;
            GameSettings.likeASirON = 1;
            GameSettings.tooth = 1;
            GameSettings.toothON = 1;

            GameSettings.saveMyster();
            SaveAndTurnOffAdverts();
            Buy(100000);
            GameSettings.shield += 10;
            GameSettings.health += 10;

            if (LevelsManager.IsInMainMenu)
            {
                MainMenu_CarControler.instance.currentCarObject.GetComponent<Parametrs>().MBextrasON();
                GameSettings.nitro += 40;
            }
            else
            {
                SingletonBehaviour<GuiManager>.instance.mystery.GetComponent<InvokeMysterBoxChange>().InvokeMysteryChange();
                SingletonBehaviour<PlayerManager>.instance.Nitro.addNitro(10000);
            }
            SingletonBehaviour<SWRVE_Currencies>.instance.MysteryBox();
            SingletonBehaviour<EventTrackManager>.instance.BuyMysteryBox();
        }

        /// <summary>
        /// The OnAnyPurchace callback runs first. An unknown productId then throws
        /// KeyNotFoundException after that callback has already fired.
        /// </summary>
        public static void Consume(string productId)
        {
            if (SingletonBehaviour<ShopController>.instance.OnAnyPurchace != null)
                SingletonBehaviour<ShopController>.instance.OnAnyPurchace();

            ShopDictionaries.shopDictionary_ForCurrentVersion[productId].Perform();
        }
        public static void Health(int value)
        {
            Keys.Buy(value);
        }

        /// <summary>
        /// Sets the double-coin flag, then saves and marks the player as paid in one step.
        /// </summary>
        public static void DoubleCoin()
        {
            GameSettings.doublePack = 1;
            SaveAndTurnOffAdverts();
        }
    }
}
