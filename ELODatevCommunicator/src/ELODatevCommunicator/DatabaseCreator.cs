/*
 * Fills a typed DataSet with its starting content: one version row, one settings row of fixed
 * defaults, a fixed list of currencies and a list of dated codes. The constructor only keeps the
 * passed set, and CreateDataBase does all the writing afterwards. CreateDataBase expects the
 * currency and code tables to be empty, because it appends to them without clearing. Each table is
 * committed with AcceptChanges right after it is filled, so every seeded row ends in the Unchanged
 * state rather than Added.
 */
using Ixnovia.Application.ELODatevCommunicator.Global;
using System;
using System.Data;

namespace Ixnovia.Application.ELODatevCommunicator
{
    #region "Class DataBaseCreator"

    /// <summary>
    /// ELODatevImport - Data-Generator
    /// </summary>
    internal class DatabaseCreator
    {
        #region "Vars"

        /// <summary>
        /// The typed set being filled. It is the same object the caller passed in, so rows added
        /// here are visible to the caller without any copy or return value.
        /// </summary>
        private Database _dataBase;

        #endregion "Vars"

        #region "Constructor"

        /// <summary>
        /// Accepts the general DataSet type but works only with the typed Database, and checks
        /// nothing here.
        /// </summary>
        internal DatabaseCreator(DataSet dataSetToFill)
        {
            // The as cast yields null when the argument is null or is not a Database. No error
            // shows up until CreateDataBase dereferences the field and throws a
            // NullReferenceException.
            this._dataBase = dataSetToFill as Database;
        }

        #endregion "Constructor"

        #region "Methods"

        /// <summary>
        /// Anlage der Datenbank ELODatevImport mit Standarddatensätzen
        /// </summary>
        internal void CreateDataBase()
        {
            //Erstellen, befüllen der Datenbank
            //tabDataBaseVersion
            this._dataBase.tabDataBaseVersion.Clear();
            // The table is cleared just before, so it then holds exactly this one version string.
            // Running the method again replaces the version instead of adding a second row.
            this._dataBase.tabDataBaseVersion.AddtabDataBaseVersionRow("18.7.1");
            // AcceptChanges on the whole set commits pending changes in every table, turning the
            // new row from Added to Unchanged. Anything that later looks for added rows, such as
            // GetChanges, will not see these seeded rows.
            this._dataBase.AcceptChanges();

            //tabSettings
            this._dataBase.tabSettings.Clear();
            // The generated add method takes one value per column in schema order, 28 here, so
            // adding, removing or reordering a settings column means editing this argument list to
            // match. The Convert calls turn the first and the nineteenth literals into bytes and
            // the twentieth into a long, matching the typed parameters. As with the version table,
            // the clear before it leaves exactly one settings row.
            this._dataBase.tabSettings.AddtabSettingsRow(Convert.ToByte(0), 0, "", "", "", "", false, "", 0, "", "", "", "", "", 60, false, true, true, Convert.ToByte(1), Convert.ToInt64(99999999), false, "", false, false, 900, "", "0", "0");
            // Commits the settings row, so from here on only rows of the tables filled below can
            // be in the Added state.
            this._dataBase.AcceptChanges();

            //tabCurrencies
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(0), "AED", "Arab.Emirate Dirham");
            // Together with the row above, this starts the currency list, which is appended
            // without clearing the table first, unlike the two tables above. Calling the method on
            // a set that already holds currency rows therefore adds the whole list a second time.
            // Each row gets a byte ID, an ISO 4217 three-letter code and a German display name.
            // The IDs run from 0 upward in the alphabetical order of the codes.
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(1), "AFA", "Afghani");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(2), "ALL", "Albanische Lek");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(3), "AMD", "Armenien Dram");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(4), "ANG", "Antillen Gulden");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(5), "AON", "Angola Kwanza");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(6), "AOR", "Angola Kwanza Reajustado");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(7), "ARS", "Argentinische Peso");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(8), "AUD", "Australische Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(9), "AWG", "Aruba Gulden");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(10), "BBD", "Barbados Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(11), "BDT", "Bangladesch Taka");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(12), "BGL", "Bulgarische Lew");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(13), "BGN", "Bulgarien Lew");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(14), "BHD", "Bahrain Dinar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(15), "BIF", "Burundi Franc");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(16), "BMD", "Bermuda Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(17), "BND", "Brunei Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(18), "BOB", "Boliviano");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(19), "BRL", "Brasilianische Real");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(20), "BSD", "Bahama Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(21), "BTN", "Bhutan Ngultrum");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(22), "BWP", "Botswana Pula");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(23), "BYB", "Belarus Rubel");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(24), "BZD", "Belize Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(25), "CAD", "Kanadische Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(26), "CDF", "Kongo Franc");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(27), "CHF", "Schweizer Franken");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(28), "CLP", "Chilenische Peso");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(29), "CNY", "Chinesische Renminbi");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(30), "COP", "Kolumbien Peso");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(31), "CRC", "Costa Rica Colon");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(32), "CUP", "Cuba Peso");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(33), "CVE", "Cap Verde Escudo");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(34), "CZK", "Tschechische Kronen");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(35), "DJF", "Dschibuti Franc");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(36), "DKK", "Dänische Kronen");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(37), "DOP", "Dominikanische Peso");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(38), "DZD", "Algerische Dinar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(39), "ECS", "Ecuador Sucre");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(40), "EEK", "Estnische Krone");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(41), "EGP", "Ägyptische Pfund");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(42), "ERN", "Eritrea Nakfa");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(43), "ETB", "Äthiopien Birr");
            // The ID is a position in this list, not the numeric ISO code: EUR gets 44 because
            // exactly 44 codes sort before it. Inserting a code in the middle would shift every
            // later ID if the numbering were kept sequential.
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(44), "EUR", "Euro");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(45), "FJD", "Fidschi Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(46), "FKP", "Falkland Pfund");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(47), "GBP", "Britische Pfund");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(48), "GEL", "Georgische Lari");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(49), "GHC", "Ghana Cedi");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(50), "GIP", "Gibraltar Pfund");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(51), "GMD", "Gambia Dalasi");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(52), "GNF", "Guinea Franc");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(53), "GTQ", "Guatemala Quetzal");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(54), "GYD", "Guyana Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(55), "HKD", "Hongkong-Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(56), "HNL", "Honduras Lempira");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(57), "HRK", "Kroatische Kuna");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(58), "HTG", "Haiti Gourde");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(59), "HUF", "Ungarische Forint");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(60), "IDR", "Indonesische Rupie");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(61), "ILS", "Israelische Schekel");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(62), "INR", "Indische Rupie");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(63), "IQD", "Irak Dinar");
            // Shares its display name with PLN on the line above, so names are not unique in this
            // table. Only the code or the ID tells such rows apart.
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(64), "IRR", "Iranischer Rial");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(65), "ISK", "Islündische Krone");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(66), "JMD", "Jamaika Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(67), "JOD", "Jordanische Dinar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(68), "JPY", "Japanische Yen");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(69), "KES", "Kenia Schilling");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(70), "KGS", "Kirgisische Som");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(71), "KHR", "Kambodscha Riel");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(72), "KMF", "Komoren Franc");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(73), "KPW", "Nordkorea Won");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(74), "KRW", "Koreanische Won");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(75), "KWD", "Kuwait Dinar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(76), "KYD", "Kaimaninseln Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(77), "KZT", "Kasachische Tenge");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(78), "LAK", "Laotische Kip");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(79), "LBP", "Libanon Pfund");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(80), "LKR", "Sri Lanka Rupie");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(81), "LRD", "Liberianische Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(82), "LSL", "Lesotho Loti");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(83), "LTL", "Litauische Litas");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(84), "LVL", "Lettische Lats");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(85), "LYD", "Libyen Dinar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(86), "MAD", "Marokkanische Dirham");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(87), "MDL", "Moldawische Leu");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(88), "MGF", "Madagaskar Franc");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(89), "MKD", "Mazedonische Dinar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(90), "MMK", "Myanmar Kyat");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(91), "MNT", "Mongolische Tugrik");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(92), "MOP", "Macau Pataca");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(93), "MRO", "Mauretanische Ouguiya");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(94), "MUR", "Mauritius Rupie");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(95), "MVR", "Malediven Rufiyaa");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(96), "MWK", "Malawi Kwacha");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(97), "MXN", "Mexikanische Peso");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(98), "MYR", "Malayische Ringgit");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(99), "MZM", "Mosambik Metical");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(100), "NAD", "Namibia Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(101), "NGN", "Nigeria Naira");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(102), "NIO", "Nicaragua Cordoba");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(103), "NOK", "Norwegische Kronen");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(104), "NPR", "Nepalesische Rupie");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(105), "NZD", "Neuseeland-Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(106), "OMR", "Oman Rial");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(107), "PAB", "Panama Balboa");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(108), "PEN", "Peruanische Sol");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(109), "PGK", "Papua Kina");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(110), "PHP", "Philippinische Peso");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(111), "PKR", "Pakistanische Rupie");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(112), "PLN", "Polnische Zloty");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(113), "PLZ", "Polnische Zloty");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(114), "PYG", "Paraguay Guarani");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(115), "QAR", "Qatar Rial");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(116), "ROL", "Rumänische Leu");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(117), "RUB", "Russische Rubel - Neu");
            // Another pair of codes for a similarly named currency, RUB above and RUR here, with
            // separate IDs 117 and 118. A lookup by name could return either.
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(118), "RUR", "Russland Rubel");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(119), "RWF", "Ruanda Franc");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(120), "SAR", "Saudische Riyal");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(121), "SBD", "Salomon Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(122), "SCR", "Seyschellen Rupie");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(123), "SDD", "Sudanesische Dinar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(124), "SEK", "Schwedische Kronen");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(125), "SGD", "Singapur-Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(126), "SHP", "St. Helena Pfund");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(127), "SLL", "Sierra Leone");
            // IDs above 127 still fit, because the column takes an unsigned byte converted with
            // Convert.ToByte.
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(128), "SOS", "Somali Schilling");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(129), "SRG", "Surinam Gulden");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(130), "STD", "Sao Tome Dobra");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(131), "SVC", "Salvador Colon");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(132), "SYP", "Syrische Pfund");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(133), "SZL", "Swasiland Lilangeni");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(134), "THB", "Thailändische Baht");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(135), "TJR", "Tadschikische Rubel");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(136), "TMM", "Turkmenische Manat");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(137), "TND", "Tunesische Dinar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(138), "TOP", "Tonga Pa'anga");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(139), "TRL", "Türkische Lira");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(140), "TTD", "Trinidad u. Tobago Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(141), "TWD", "Taiwan-Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(142), "TZS", "Tansania Schilling");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(143), "UAH", "Ukrainische Hryvnia");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(144), "UGX", "Uganda Schilling");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(145), "USD", "US-Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(146), "UYU", "Uruguay Peso");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(147), "UZS", "Usbekische Sum");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(148), "VEB", "Venezuela Bolivar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(149), "VND", "Vietnam Dong");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(150), "VUV", "Vanuata Vatu");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(151), "WST", "Samoa Tala");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(152), "XAF", "CFA Franc BEAC");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(153), "XCD", "Ost-Karibik-Dollar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(154), "XOF", "CFA Franc BCEAO");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(155), "XPF", "CFP Franc");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(156), "YER", "Jemen Rial");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(157), "YUM", "Jugoslawische Dinar");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(158), "ZAR", "Südafrikanische Rand");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(159), "ZMK", "Sambia Kwacha");
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(160), "ZRN", "Zaire Zaire");
            // The list ends at ID 161, that is 162 rows. Convert.ToByte accepts only 0 to 255 and
            // throws OverflowException beyond that, so at most 94 more currencies can be added
            // with byte IDs.
            this._dataBase.tabCurrencies.AddtabCurrenciesRow(Convert.ToByte(161), "ZWD", "Zimbabwe Dollar");
            // Commits only the currency table, unlike the set-wide calls above. The effect is the
            // same here because no other table has pending rows at this point.
            this._dataBase.tabCurrencies.AcceptChanges();

            //tabDatev_L_L_Codes
            System.Globalization.CultureInfo germanCulture = new System.Globalization.CultureInfo("de-DE"); //Gültigkeitsdaten im Format TT.MM.JJJJ
            // The de-DE culture created above makes Convert.ToDateTime read each string as
            // day.month.year on any machine, where a culture that puts the month first could read
            // it differently. This string parses to DateTime.MinValue, the earliest representable
            // date, so these rows are dated no later than any other value. Like the currencies,
            // this table is not cleared before rows are added.
            this._dataBase.tabDatev_L_L_Codes.AddtabDatev_L_L_CodesRow(Convert.ToByte(0), Convert.ToDateTime("01.01.0001", germanCulture), "Keine");
            // Codes 0 to 5 all share the minimal date. Only from code 7 on do the rows carry later
            // dates.
            this._dataBase.tabDatev_L_L_Codes.AddtabDatev_L_L_CodesRow(Convert.ToByte(1), Convert.ToDateTime("01.01.0001", germanCulture), "Bezogene Leistungen von im Ausland ansässigem Unternehmer (Nr. 1)");
            this._dataBase.tabDatev_L_L_Codes.AddtabDatev_L_L_CodesRow(Convert.ToByte(2), Convert.ToDateTime("01.01.0001", germanCulture), "Lieferung sicherungsübereigneter Gegenstände (Nr. 2)");
            this._dataBase.tabDatev_L_L_Codes.AddtabDatev_L_L_CodesRow(Convert.ToByte(3), Convert.ToDateTime("01.01.0001", germanCulture), "Umsätze, die unter das Grunderwerbsteuergesetz fallen (Nr. 3)");
            this._dataBase.tabDatev_L_L_Codes.AddtabDatev_L_L_CodesRow(Convert.ToByte(4), Convert.ToDateTime("01.01.0001", germanCulture), "Bauleistungen eines im Inland anssässigen Unternehmers (Nr. 4)");
            this._dataBase.tabDatev_L_L_Codes.AddtabDatev_L_L_CodesRow(Convert.ToByte(5), Convert.ToDateTime("01.01.0001", germanCulture), "Lieferungen von Gas und Elektrizität von im Ausland ansässigem Unternehmer (Nr. 5)");
            // The byte codes skip 6, and from here on the number in parentheses in the text no
            // longer equals the code; for example, code 8 carries Nr. 6. Lookups must therefore go
            // by the code value, not by position or by the number in the text.
            this._dataBase.tabDatev_L_L_Codes.AddtabDatev_L_L_CodesRow(Convert.ToByte(7), Convert.ToDateTime("01.01.2010", germanCulture), "Im Inland steuerpflichtige sonstige Leistungen von im übrigen Gemeinschaftsgebiet ansässigem Unternehmer.");
            this._dataBase.tabDatev_L_L_Codes.AddtabDatev_L_L_CodesRow(Convert.ToByte(8), Convert.ToDateTime("01.07.2010", germanCulture), "Treibhausgasemissionszertifikate (Nr. 6)");
            this._dataBase.tabDatev_L_L_Codes.AddtabDatev_L_L_CodesRow(Convert.ToByte(9), Convert.ToDateTime("01.01.2011", germanCulture), "Altmetall/Schrott/Plastikabfälle o. Ähnliches (Nr. 7)");
            // Codes 9, 10 and 11 share the same date, so the date alone cannot identify a row.
            this._dataBase.tabDatev_L_L_Codes.AddtabDatev_L_L_CodesRow(Convert.ToByte(10), Convert.ToDateTime("01.01.2011", germanCulture), "Gebäudereinigung (Nr. 8)");
            this._dataBase.tabDatev_L_L_Codes.AddtabDatev_L_L_CodesRow(Convert.ToByte(11), Convert.ToDateTime("01.01.2011", germanCulture), "Lieferungen von Gold (Nr. 9)");
            this._dataBase.tabDatev_L_L_Codes.AddtabDatev_L_L_CodesRow(Convert.ToByte(12), Convert.ToDateTime("01.07.2011", germanCulture), "Lieferungen von Mobilfunkgeräten sowie von integrierten Schaltkreisen (Nr. 10)");
            // Commits the code rows. After this, every table the method touched holds only
            // Unchanged rows.
            this._dataBase.tabDatev_L_L_Codes.AcceptChanges();
        }

        #endregion "Methods"
    }

    #endregion "Class DataBaseCreator"
}
