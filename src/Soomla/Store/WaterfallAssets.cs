using System;
using System.Collections.Generic;

namespace Soomla.Store
{
	/// <summary>
	/// This class defines our game's economy, which includes virtual goods, virtual currencies, 
	/// currency packs, and virtual categories.
	/// </summary>
	public class WaterfallAssets : IStoreAssets
	{

		/** Static Final Members **/

		// Virtual Currencies
		public const string SHELL_CURRENCY_ITEM_ID              = "currency_shell";
		
		// Virtual Currency Packs
		// None
		
		// Virtual Goods
		public const string USER_HAS_INVITED_ITEM_ID	= "user_has_invited";
		/// <summary>
		/// These ids are stored as currency balances rather than money, so they persist with the
		/// store data. The ids are the storage keys, and renaming one leaves saved values under the
		/// old key.
		/// </summary>
		public const string BESTSCORE_ID				= "bestScore_Id";
		public const string DAILY_NEXT_TIME_ID			= "daily_Id";
		public const string NUMBER_OF_DAILY_ID			= "count_daily_Id";
		public const string CURRENT_CHAR_ID				= "current_char_Id";
		/// <summary>
		/// Character ids. Each one appears in PERSONAGI and has a matching good in GetGoods, and
		/// the three lists are kept in step.
		/// </summary>
		public const string BEAR_ITEM_ID		= "bearId";
		public const string CAT_ITEM_ID		= "catId";
		public const string PUPPY_ITEM_ID	= "puppyId";
		public const string FISH_ITEM_ID	= "fishId";
		public const string PENGUIN_ITEM_ID	= "penguinId";
		public const string PIRATE_ITEM_ID	= "pirateId";
		public const string SHARK_ITEM_ID	= "sharkId";
		public const string WHALE_ITEM_ID	= "whaleId";
		public const string ANDROID_ITEM_ID	= "androidId";
		public const string CHICKEN_ITEM_ID	= "chickenId";
		public const string DARTH_ITEM_ID	= "darthId";
		public const string DEATH_ITEM_ID	= "deathId";
		public const string DRAGON_ITEM_ID	= "dragonId";
		public const string ELF_ITEM_ID		= "elfId";
		public const string LAMA_ITEM_ID	= "lamaId";
		public const string LEMUR_ITEM_ID	= "lemurId";
		public const string OCTOPUS_ITEM_ID	= "octopusId";
		public const string OWL_ITEM_ID		= "owlId";
		public const string PUMPKIN_ITEM_ID	= "pumpkinId";
		public const string ROBOT_ITEM_ID	= "robotId";
		public const string SPACEMAN_ITEM_ID	= "spacemanId";
		public const string UNICORN_ITEM_ID	= "unicornId";
		public const string WIZARD_ITEM_ID	= "wizardId";
		public const string ZOMBIE_ITEM_ID	= "zombieId";
		public const string STARFISH_ITEM_ID = "starfishId";

		public static String GOOGLE_PLAY_GAME_PATH = "https://play.google.com/store/apps/details?id=com.weltalix.digordie";

		
		// Virtual Currencies
		public static VirtualCurrency SHELL_CURRENCY = new VirtualCurrency (
			"Shells",											  	// name
			"Current currensy",										// description
			SHELL_CURRENCY_ITEM_ID									// item id
		);
		
		/// <summary>
		/// The balance of this currency records invites, not money, and like every balance it is an
		/// int.
		/// </summary>
		public static VirtualCurrency USER_HAS_INVITED = new VirtualCurrency(
			"Invite",
			"User invite",
			USER_HAS_INVITED_ITEM_ID
			);
		
		/// <summary>
		/// The best score is kept as an int balance, so it shares the int range of every Soomla
		/// balance.
		/// </summary>
		public static VirtualCurrency BESTSCORE = new VirtualCurrency(
			"Best Score",
			"User's best score. Temp solution for storing",
			BESTSCORE_ID
			);
		
		/// <summary>
		/// Any change to this balance fires onCurrencyBalanceChanged in SoomlaStoreHandler and so
		/// broadcasts UPDATE_MONEY, the same as a change in shells.
		/// </summary>
		public static VirtualCurrency DAILY_NEXT_TIME = new VirtualCurrency(
			"Daily's data",
			"Next time for daily event",
			DAILY_NEXT_TIME_ID
			);
		
		public static VirtualCurrency NUMBER_OF_DAILY = new VirtualCurrency(
			"Daily's count",
			"Count of dailys",
			NUMBER_OF_DAILY_ID
			);
		
		/// <summary>
		/// The current character is stored as an int balance, so it can only be recorded as a
		/// number.
		/// </summary>
		public static VirtualCurrency CURRENT_CHAR = new VirtualCurrency(
			"Current char",
			"...",
			CURRENT_CHAR_ID
			);
		
		
		//Default category
		public static VirtualCategory PERSONAGI = new VirtualCategory (
			"General",
			new List<string>((new string[] {
				BEAR_ITEM_ID, 
				CAT_ITEM_ID,
				PUPPY_ITEM_ID,
				FISH_ITEM_ID,
				PENGUIN_ITEM_ID,
				PIRATE_ITEM_ID,
				SHARK_ITEM_ID,
				WHALE_ITEM_ID,
				ANDROID_ITEM_ID,
				CHICKEN_ITEM_ID,
				DARTH_ITEM_ID,
				DEATH_ITEM_ID,
				DRAGON_ITEM_ID,
				ELF_ITEM_ID,
				LAMA_ITEM_ID,
				LEMUR_ITEM_ID,
				OCTOPUS_ITEM_ID,
				OWL_ITEM_ID,
				PUMPKIN_ITEM_ID,
				ROBOT_ITEM_ID,
				SPACEMAN_ITEM_ID,
				UNICORN_ITEM_ID,
				WIZARD_ITEM_ID,
				ZOMBIE_ITEM_ID,
				STARFISH_ITEM_ID
			}))
			);

		// Virtual Goods
		public static VirtualGood BEAR_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"BEAR",                                               	// name
			"МИШКА-ДРАКОНОРОЖДЕННЫЙ С КРАЙНЕГО СЕВЕРА",				// description
			BEAR_ITEM_ID,											// item id
			new PurchaseWithMarket("bear_product_id", 0.99)			// the product associated with this item.
			);
		/// <summary>
		/// Each good below follows one pattern. It is equippable within its category and sold
		/// through the market for 0.99. Its product id has the form name_product_id and must match
		/// the product set up in the app store. The market title, not the item id, is what
		/// BuyCharacter reports.
		/// </summary>
		public static VirtualGood CAT_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"CAT",                                               	// name
			"СЕРЬЕЗНЫЙ КОТ ДЛЯ СЕРЬЕЗНЫХ РЕКОРДОВ",				// description
			CAT_ITEM_ID,											// item id
			new PurchaseWithMarket("cat_product_id", 0.99)
			);
		public static VirtualGood PUPPY_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"PUPPY",                                               	// name
			"ВЕСЕЛЫЙ ЩЕНОК - ОТЛИЧНЫЙ ТОВАРИЩ И ХОРОШИЙ ПЛОВЕЦ",	// description
			PUPPY_ITEM_ID,											// item id
			new PurchaseWithMarket("puppy_product_id", 0.99)
			);
		public static VirtualGood FISH_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"FISH",                                               	// name
			"КАК РЫБА В ВОДЕ",										// description
			FISH_ITEM_ID,											// item id
			new PurchaseWithMarket("fish_product_id", 0.99)
			);
		public static VirtualGood PENGUIN_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"PENGUIN",                                              // name
			"АНТАРКТИЧЕСКАЯ ГРОЗА РЫБЫ",							// description
			PENGUIN_ITEM_ID,										// item id
			new PurchaseWithMarket("penguin_product_id", 0.99)
			);
		public static VirtualGood PIRATE_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"PIRATE",                                               // name
			"ДАВНИЙ ПРИЯТЕЛЬ ДЖЕКА-ПИРАТА - ВЕЧЕЛЬЧАК РОДЖЕР",		// description
			PIRATE_ITEM_ID,											// item id
			new PurchaseWithMarket("pirate_product_id", 0.99)
			);
		public static VirtualGood SHARK_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"SHARK",                                               	// name
			"ПРОФЕССИОНАЛЬНЫЙ ВОДОЛАЗ. ОБОЖАЕТ ПИРАТОВ",			// description
			SHARK_ITEM_ID,											// item id
			new PurchaseWithMarket("shark_product_id", 0.99)
			);
		public static VirtualGood WHALE_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"WHALE",                                               	// name
			"ОГРОМНЫЙ ЖИВОЙ КОРАБЛЬ",								// description
			WHALE_ITEM_ID,											// item id
			new PurchaseWithMarket("whale_product_id", 0.99)
			);
		public static VirtualGood ANDROID_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"ANDROID",                                               // name
			"ВСЕМ ИЗВЕСТНЫЙ ЗЕЛЕНЫЙ РОБОТ",							// description
			ANDROID_ITEM_ID,										// item id
			new PurchaseWithMarket("android_product_id", 0.99)
			);
		public static VirtualGood CHICKEN_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"CHICKEN",                                               // name
			"ИНТЕРЕСНО, КАК ПЛАВАЮТ ЦЫПЛЯТА?",						// description
			CHICKEN_ITEM_ID,										// item id
			new PurchaseWithMarket("chicken_product_id", 0.99)
			);
		public static VirtualGood DARTH_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"DARTH",                                               	// name
			"ТЕМНЫЙ ВЛАДЫКА, МАСТЕР ТЕМНОЙ СТОРОНЫ. ПШШШ!",			// description
			DARTH_ITEM_ID,											// item id
			new PurchaseWithMarket("darth_product_id", 0.99)
			);
		public static VirtualGood DEATH_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"DEATH",                                               	// name
			"ГОТОВЫ ОТПРАВИТЬ СМЕРТЬ В СМЕРТЕЛЬНОЕ ПУТЕШЕСТВИЕ?",	// description
			DEATH_ITEM_ID,											// item id
			new PurchaseWithMarket("death_product_id", 0.99)
			);
		public static VirtualGood DRAGON_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"DRAGON",                                               // name
			"ОГНЕДЫШАШИЙ ЛЮБИТЕЛЬ ПРИНЦЕСС",						// description
			DRAGON_ITEM_ID,											// item id
			new PurchaseWithMarket("dragon_product_id", 0.99)
			);
		public static VirtualGood ELF_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"ELF",                                                  // name
			"ЛЕСНОЙ ЖИТЕЛЬ, МАСТЕР ЛУКА",							// description
			ELF_ITEM_ID,											// item id
			new PurchaseWithMarket("elf_product_id", 0.99)
			);
		public static VirtualGood LAMA_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"LAMA",                                               	// name
			"ТЫГ-ДЫГ, ТЫГ-ДЫГ, MOTHERFUCKER",						// description
			LAMA_ITEM_ID,											// item id
			new PurchaseWithMarket("lama_product_id", 0.99)
			);
		public static VirtualGood LEMUR_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"LEMUR",                                                // name
			"ПРЯМИКОМ С СОЛНЕЧНОГО МАДАГАСКАРА",					// description
			LEMUR_ITEM_ID,											// item id
			new PurchaseWithMarket("lemur_product_id", 0.99)
			);
		public static VirtualGood OCTOPUS_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"OCTOPUS",                                               // name
			"ВОТ УЖ ТОЧНО У КОГО НОГИ ИЗ ЖОПЫ",						// description
			OCTOPUS_ITEM_ID,										// item id
			new PurchaseWithMarket("octopus_product_id", 0.99)
			);
		public static VirtualGood OWL_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"OWL",                                              	// name
			"МУДРАЯ НОЧНАЯ ХИЩНИЦА",								// description
			OWL_ITEM_ID,											// item id
			new PurchaseWithMarket("owl_product_id", 0.99)
			);
		public static VirtualGood PUMPKIN_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"PUMPKIN",                                               // name
			"ЗАЧЕМ-ТО ОН ТУТ НУЖЕН",								// description
			PUMPKIN_ITEM_ID,										// item id
			new PurchaseWithMarket("pumpkin_product_id", 0.99)
			);
		public static VirtualGood ROBOT_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"ROBOT",                                               // name
			"ТЕРМИНАТОР. ДОБРЫЙ.",									// description
			ROBOT_ITEM_ID,											// item id
			new PurchaseWithMarket("robot_product_id", 0.99)
			);
		public static VirtualGood SPACEMAN_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"SPACEMAN",                                             // name
			"КОСМИЧЕСКИЙ РЕЙНЖЕР",									// description
			SPACEMAN_ITEM_ID,										// item id
			new PurchaseWithMarket("spaceman_product_id", 0.99)
			);
		public static VirtualGood UNICORN_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"UNICORN",                                              // name
			"ЭТО ЕДИНОРОГ. ВЫ ХОТИТЕ ЕГО УТОПИТЬ?",					// description
			UNICORN_ITEM_ID,										// item id
			new PurchaseWithMarket("unicorn_product_id", 0.99)
			);
		public static VirtualGood WIZARD_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"WIZARD",                                               // name
			"ГЕНДАЛЬФ?!",											// description
			WIZARD_ITEM_ID,											// item id
			new PurchaseWithMarket("wizard_product_id", 0.99)
			);
		public static VirtualGood ZOMBIE_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"ZOMBIE",                                             	// name
			"ЗАКОПАЙТЕ ЕГО ПОГЛУБЖЕ",								// description
			ZOMBIE_ITEM_ID,											// item id
			new PurchaseWithMarket("zombie_product_id", 0.99)
			);
		public static VirtualGood STARFISH_GOOD = new EquippableVG(
			EquippableVG.EquippingModel.CATEGORY,   				// equipping
			"STARFISH",                                             // name
			"СУПЕР-СТАР!",											// description
			STARFISH_ITEM_ID,										// item id
			new PurchaseWithMarket("starfish_product_id", 0.99)
			);
		
		/// <summary>
        /// The version of the game's store economy. Bump this number whenever you change the economy 
        /// economy below. (If you change the store object and you already have data stored from an older version, 
        /// upgrade logic will be triggered for any changed item.)
        /// </summary>
        public int GetVersion() { return 5; }
        
		/// <summary>
		/// Retrieves the currencies associated with this game's economy. You must 
		/// define at least one currency for the game.
		/// </summary>
		/// <returns>The currencies associated with this game's economy</returns>
		public VirtualCurrency[] GetCurrencies() {
			// Every currency used as storage is listed here so it is part of the store's items;
			// adding one also means raising GetVersion.
			return new VirtualCurrency[]{SHELL_CURRENCY, BESTSCORE, DAILY_NEXT_TIME, USER_HAS_INVITED, NUMBER_OF_DAILY, CURRENT_CHAR};
		}

		/// <summary>
		/// Retrieves the virtual currency packs associated with this game's economy. 
		/// You do not have to define virtual currency packs for the game.
		/// </summary>
		/// <returns>The virtual currency packs associated with this game's economy</returns>
		public VirtualCurrencyPack[] GetCurrencyPacks() {
			// There are no currency packs, so no market price is ever copied onto a pack.
			return new VirtualCurrencyPack[0];
		}

		/// <summary>
		/// Retrieves the virtual categories associated with this game's economy. 
		/// You do not have to define virtual categories for the game.
		/// </summary>
		/// <returns>The virtual categories associated with this game's economy</returns>
		public VirtualCategory[] GetCategories() {
			// A single category. With EquippingModel.CATEGORY, equipping one character unequips
			// whichever other good in PERSONAGI was equipped.
			return new VirtualCategory[]{PERSONAGI};
		}

		/// <summary>
		/// Retrieves the virtual goods associated with this game's economy. You 
		/// don't have to define any virtual goods for the game.
		/// </summary>
		/// <returns>The virtual goods associated with this game's economy</returns>
		public VirtualGood[] GetGoods() {
			// Holds the same 25 goods, in the same order, as the ids in PERSONAGI.
			return new VirtualGood[]{BEAR_GOOD, CAT_GOOD, PUPPY_GOOD, FISH_GOOD, PENGUIN_GOOD, PIRATE_GOOD, SHARK_GOOD, WHALE_GOOD, ANDROID_GOOD, CHICKEN_GOOD, DARTH_GOOD, DEATH_GOOD, DRAGON_GOOD, ELF_GOOD, LAMA_GOOD, LEMUR_GOOD, OCTOPUS_GOOD, OWL_GOOD, PUMPKIN_GOOD, ROBOT_GOOD, SPACEMAN_GOOD, UNICORN_GOOD, WIZARD_GOOD, ZOMBIE_GOOD, STARFISH_GOOD};
		}
	}
}
