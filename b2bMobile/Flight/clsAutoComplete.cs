/*
 * Supplies suggestion arrays for text entry: city names fetched from an HTTP search endpoint, and
 * airline names filtered from a built-in list. The city lookup escapes the typed text into the
 * query, reads the whole response body and deserializes it into AutoCompleteClass items, keeping
 * only their AutoCompleteName values. The airline lookup needs no network: it matches the text
 * case-insensitively against "Name(CODE)" entries and caps the result at seven. AutoCompleteClass
 * is the data shape the city response is read into.
 */
using System;
using System.Collections.Generic;
using System.Net;
using Newtonsoft.Json;
using System.Linq;
using System.IO;



namespace b2bMobile.Flight
{
    /// <summary>
    /// Holds only static helpers and no instance state. returnCityArray blocks until the response
    /// has been read, and Android forbids network access on the main thread, so it has to be called
    /// from a worker thread.
    /// </summary>
    public class AutoComplete
    {

        /// <summary>
        /// Returns the AutoCompleteName of every item in the server's JSON array, in server order,
        /// or null when the body is empty or whitespace. Failed HTTP requests surface as exceptions
        /// from GetResponse rather than as a return value.
        /// </summary>
        public static string[] returnCityArray(string cityname)
        {
            // This is only a starting value: every path through the reader block overwrites it,
            // either with null or with the mapped names.
            string[] ret = new string[] { };


            string staffid="198440";
            // A null city name becomes the empty string before escaping. EscapeDataString
            // percent-encodes spaces and reserved characters, so "new york" goes into the query as
            // "new%20york".
            var request = (HttpWebRequest)WebRequest.Create(string.Format(@"http://www.pelletro.example/Flight/search?CityCode={1}+&" + @"maxlength=10", staffid, Uri.EscapeDataString(cityname ?? string.Empty)));
            

            // Declares JSON content; the request is a plain GET and sends no body.
            request.ContentType = "application/json";
            request.Method = "GET";

            // GetResponse blocks until the headers arrive and throws WebException for error status
            // codes. The status check below therefore only sees responses that the framework did
            // not already treat as failures.
            using (var response = request.GetResponse() as HttpWebResponse)
            {
                // A non-OK status is only logged; the body is still read and parsed.
                if (response.StatusCode != HttpStatusCode.OK)
                    Console.Out.WriteLine("Error fetching data. Server returned status code: {0}", response.StatusCode);
                using (var reader = new StreamReader(response.GetResponseStream()))
                {
                    // Reads the whole body into one string before parsing.
                    var content = reader.ReadToEnd();
                    // An empty or whitespace body returns null rather than an empty array, so
                    // callers must check for null.
                    if (string.IsNullOrWhiteSpace(content))
                    {
                        ret = null;
                        
                    }
                    else
                    {

                        // Expects a JSON array of objects. Json.NET matches property names
                        // case-insensitively and by default ignores members that have no matching
                        // property.
                        List<AutoCompleteClass> v = JsonConvert.DeserializeObject<List<AutoCompleteClass>>(content);
                        // The projection keeps the server's order, and an item without
                        // AutoCompleteName yields a null entry. For example,
                        // [{"AutoCompleteName":"A"},{"ID":2}] gives {"A", null}.
                        ret = v.Select(x => x.AutoCompleteName).ToArray();


                    }
                }
                // Returning inside both using blocks disposes the reader and the response before
                // the caller receives the array.
                return ret;
            }



        }

        /// <summary>
        /// Returns at most seven entries of the built-in list whose text contains the given text,
        /// ignoring case, in the list's own order. Each entry reads "Name(CODE)", so a code typed
        /// with its parentheses matches that part too. Nothing is sorted or deduplicated.
        /// </summary>
        public static string[] Airline(string text)
        {
            
            // A local array, so it is rebuilt on every call. Some codes appear under more than one
            // name, so searching for a code can return several entries.
            string[] Airline = new string[] { 
                    @"Somon Air(4J)", 
                    @"Ethiopian Airlines(ET)", 
                    @"Tiger Airways(TR)", 
                    @"Air Astana(KC)", 
                    @"Mihin Lanka(MJ)", 
                    @"Delta(DL)", 
                    @"Virgin Australia(VA)", 
                    @"Continental(CO)", 
                    @"ROYAL BRUNEI(BI)", 
                    @"Flydubai(FZ)", 
                    @"Buddha Air(U4)", 
                    @"Jerman Wings(4U)", 
                    @"vrg linhas aereas airlines(G3)", 
                    @"AirVentura(VA)", 
                    @"AirCosta(LB)", 
                    @"British Airways(BA)", 
                    @"Air France(AF)", 
                    @"Alitalia(AZ)", 
                    @"Iberia(IB)", 
                    @"Aeromexico(AM)", 
                    @"bmi(BD)", 
                    @"Finnair(AY)", 
                    @"Emirates(EK)", 
                    @"Air India(AI)", 
                    @"Royal Air Maroc(AT)", 
                    @"China Airlines(CI)", 
                    @"China Southern(CZ)", 
                    @"Air Jamaica(JM)", 
                    @"Etihad Airways(EY)", 
                    @"Spanair S.A.(JK)", 
                    @"Lan Peru S.A.(LP)", 
                    @"El Al Israel Air(LY)", 
                    @"Air Berlin(AB)", 
                    @"Eos Airlines(E0)", 
                    @"Air One(AP)", 
                    @"Aerolineas Argentinas(AR)", 
                    @"LTU International(LT)", 
                    @"Caribbean Airlines(BW)", 
                    @"Air Comet S.A.(A7)", 
                    @"Hewa Bora Airways(EO)", 
                    @"Frontier(F9)", 
                    @"Icelandair(FI)", 
                    @"AirTran(FL)", 
                    @"Brindabella Air(FQ)", 
                    @"Siem Reap Intl(FT)", 
                    @"Gulf Air GSC(GF)", 
                    @"Big Sky Airlines(GQ)", 
                    @"Harbour Air Ltd.(H3)", 
                    @"Hapag Lloyd(HF)", 
                    @"America West(HP)", 
                    @"Hainan Airlines(HU)", 
                    @"Solomon Airlines(IE)",   
                    @"Meridiana(IG)", 
                    @"Kingfisher Air(IT)", 
                    @"Arkia Israeli(IZ)", 
                    @"Helijet Intl(JB)", 
                    @"LAB Flying(JF)", 
                    @"Adria Airways(JP)", 
                    @"Lion Airlines(JT)", 
                    @"Bearskin Airlines(JV)", 
                    @"Wings of Alaska(K5)", 
                    @"Atlasjet(KK)", 
                    @"Air Malta(KM)", 
                    @"Penair(KS)", 
                    @"Cayman Airways(KX)", 
                    @"Lloyd Aereo Bol(LB)", 
                    @"Luxair(LG)", 
                    @"LIAT (1974) Ltd.(LI)", 
                    @"Pacific Wings(LW)", 
                    @"Malev Hungarian(MA)", 
                    @"Middle E. AirLiban(ME)", 
                    @"Malaysia Berhad(MH)", 
                    @"Air Mauritius(MK)", 
                    @"Martinair Holland(MP)", 
                    @"Egypt Air(MS)", 
                    @"Compania Mexicana(MX)", 
                    @"North American(NA)", 
                    @"Vanuatu(NF)", 
                    @"Portugalia Co(NI)", 
                    @"Binter Canarias(NT)", 
                    @"Northwest(NW)", 
                    @"Air New Zealand(NZ)", 
                    @"Czech Air as CSA(OK)", 
                    @"Air Nauru(ON)", 
                    @"Austrian Airlines(OS)", 
                    @"Estonian Air(OV)", 
                    @"Provincial Air(PB)", 
                    @"Bangkok Airways(PG)", 
                    @"Philippine Air(PR)",                
                    @"Precision Air(PW)", 
                    @"Surinam Airways(PY)", 
                    @"Qantas Airways(QF)", 
                    @"Qatar(QR)", 
                    @"Syrian Arab Air(RB)", 
                    @"Aer Arann(RE)", 
                    @"Royal Jordanian(RJ)", 
                    @"TCI Skyking Ltd.(RU)", 
                    @"Santa Barbara Air(S3)", 
                    @"Siberia Airlines(S7)", 
                    @"Caledonie Intl(SB)", 
                    @"STAR Airlines(SE)", 
                    @"SAS(SK)", 
                    @"SATA - Air Acores(SP)", 
                    @"Corse Air Intl(SS)", 
                    @"Aeroflot(SU)", 
                    @"Air Namibia(SW)", 
                    @"Jetonly(T1)", 
                    @"Taca Intl Air(TA)", 
                    @"Lithuanian Air(TE)", 
                    @"Thai Airways(TG)", 
                    @"Airnorth Regional(TL)", 
                    @"Air Tahiti Nui(TN)", 
                    @"Air Transat(TS)", 
                    @"Virgin Express(TV)", 
                    @"ATA(TZ)", 
                    @"United(UA)", 
                    @"SriLankan Airlines(UL)", 
                    @"Transaero Airlines(UN)", 
                    @"Bahamasair(UP)", 
                    @"US Airways(US)", 
                    @"Air Europa(UX)", 
                    @"Carpatair S.A.(V3)", 
                    @"Volare S.p.A(VA)", 
                    @"VLM Airlines(VG)", 
                    @"Viaggio Air(VM)", 
                    @"Vintage Props/Jets(VQ)", 
                    @"Air Tahiti(VT)", 
                    @"Aeromar(VW)", 
                    @"Mahan Airlines(W5)", 
                    @"Rwandair Express(WB)", 
                    @"Windward Is Intl(WM)", 
                    @"WestJet(WS)", 
                    @"Oman Av (SAOG)(WY)", 
                    @"Hapag Lloyd Expr(X3)", 
                    @"KD Air Corporation(XC)", 
                    @"Lan Ecuador Aero(XL)", 
                    @"SunExpress(XQ)", 
                    @"Kibris Yollari(YK)", 
                    @"Mesa Airlines Inc.(YV)", 
                    @"GMG Airlines Ltd.(Z5)", 
                    @"Monarch Airlines(ZB)", 
                    @"Great Lakes Av(ZK)",  
                    @"Jetstar Airways(JQ)", 
                    @"Uzbekistan Airlines(HY)",    
                    @"American Airlines(AA)", 
                    @"Air Canada(AC)", 
                    @"JetBlue Airways(B6)", 
                    @"Alaska Airlines(AS)", 
                    @"Aer Lingus(EI)", 
                    @"Cathay Pacific(CX)", 
                    @"Korean Air Lines(KE)", 
                    @"COPA Panama(CM)", 
                    @"Aloha Airlines(AQ)", 
                    @"Olympic Airlines(OA)", 
                    @"EVA Corporation(BR)", 
                    @"Avianca Aerovias(AV)", 
                    @"Air China(CA)", 
                    @"China Eastern Air(MU)", 
                    @"Jet Airways(9W)", 
                    @"Flybe(BE)", 
                    @"TAROM Transport(RO)", 
                    @"AVIACConsorcio(6A)", 
                    @"Air Dolomiti(EN)", 
                    @"Flybaboo(F7)", 
                    @"Bulgaria Air(FB)", 
                    @"Air Pacific Ltd.(FJ)", 
                    @"Shanghai Airlines(FM)", 
                    @"Ryanair(FR)",   
                    @"Pulkovo Aviation(FV)", 
                    @"Garuda Indonesia(GA)", 
                    @"Eurofly S.p.A.(GJ)", 
                    @"Aurigny Air(GR)", 
                    @"Hawaiian Airlines(HA)", 
                    @"Air Seychelles(HM)", 
                    @"Harmony(HQ)", 
                    @"Svenska Direktflyg(HS)", 
                    @"Transavia Airlines(HV)", 
                    @"Indian Airlines(IC)", 
                    @"Islas Airways(IF)", 
                    @"Iran Air(IR)", 
                    @"Wind Jet S.p.A.(IV)", 
                    @"Yemenia Yemen(IY)", 
                    @"Berjaya Air Bhd(J8)", 
                    @"JAL Express(JC)", 
                    @"TAM Linhas Aereas(JJ)", 
                    @"Japan Airlines(JL)", 
                    @"JALways Co. Ltd.(JO)", 
                    @"Jat Airways(JU)",      
                    @"Skyways AB(JZ)", 
                    @"Dragonair(KA)", 
                    @"Blue1 Oy(KF)", 
                    @"KLM Royal Dutch(KL)", 
                    @"Kenya Airways(KQ)", 
                    @"Kuwait Airways(KU)", 
                    @"Lan Chile S.A.(LA)", 
                    @"Nordic East Air(LF)", 
                    @"Lufthansa(LH)", 
                    @"LOT Polish Air(LO)", 
                    @"LACSA(LR)", 
                    @"Albanian MAK SHPK(LV)", 
                    @"Swiss Intl Air(LX)", 
                    @"Kenmore Air(M5)", 
                    @"Air Madagascar(MD)", 
                    @"Xiamen Airlines(MF)", 
                    @"SilkAir (S) Pte(MI)", 
                    @"Calm Air Intl(MO)", 
                    @"Air Mauritanie(MR)", 
                    @"RAK Airways(RT)", 
                    @"MAXjet(MY)", 
                    @"Sterling.dk(NB)", 
                    @"All Nippon(NH)", 
                    @"Spirit Airlines(NK)", 
                    @"Japan Transocean(NU)", 
                    @"Air Macau Limited(NX)", 
                    @"MIAT Mongolian(OM)", 
                    @"Arkefly(OR)", 
                    @"Croatia Airlines(OU)", 
                    @"Asiana Airlines(OZ)", 
                    @"Air Fiji Ltd.(PC)", 
                    @"Pakistan Intl Air(PK)", 
                    @"Ukraine Intl Air(PS)", 
                    @"Air Niugini Pty(PX)", 
                    @"Zambian Airways(Q3)", 
                    @"Cimber Air A.S.(QI)", 
                    @"Travel Service(QS)", 
                    @"Atlantic Faroe Is(RC)",  
                    @"Varig S.A.(RG)", 
                    @"JetKonnect(S2)", 
                    @"SATA Intl Servicos(S4)",
                    @"South African(SA)", 
                    @"Shandong Airlines(SC)", 
                    @"FlyMe(SH)", 
                    @"Brussels Airlines(SN)", 
                    @"Singapore Air(SQ)", 
                    @"Fluggesellschaft(ST)", 
                    @"Saudi Arabian Air(SV)", 
                    @"Sun Country Air(SY)", 
                    @"Eastern Airways(T3)",
                    @"Air Tanzania(TC)", 
                    @"Malmo Aviation(TF)", 
	                @"Turkish Airlines(TK)", 
                    @"LAM Mocambique(TM)", 
                    @"TAP - Air Portugal(TP)",
                    @"Tunisair(TU)", 
                    @"Air Caraibes(TX)", 
                    @"EasyJet(U2)", 
                    @"Ukrainian Med(UF)", 
                    @"Air Zimbabwe (Pvt)(UM)", 
                    @"Northern Star Air(UO)", 
                    @"O'Connor Airlines(UQ)", 
                    @"Air Austral(UU)", 
                    @"Conviasa(V0)", 
                    @"Air Senegal Intl(V7)", 
                    @"Valuair Ltd.(VF)", 
                    @"Virgin Nigeria(VK)", 
                    @"Vietnam Air Corp(VN)", 
                    @"Virgin Atlantic(VS)", 
                    @"Aerosvit Airlines(VV)", 
                    @"Vueling Airlines(VY)", 
                    @"Wizz Air(W6)", 
                    @"Wideroes Fly(WF)", 
                    @"Aloha Island Air(WP)", 
                    @"bmibaby(WW)", 
                    @"Globespan(X2)", 
                    @"Iceland Express(X5)", 
                    @"Compagnie Corse(XK)", 
                    @"Alitalia Express(XM)", 
                    @"Skywest Air Pty(XR)", 
                    @"Montenegro Air(YM)", 
                    @"Midwest(YX)", 
                    @"Dnieproavia Joint(Z6)", 
                    @"Shenzhen Airlines(ZH)", 
                    @"Hazelton Regional(ZL)",  
                    @"Biman Bangladesh(BG)", 
                    @"Spicejet(SG)", 
                    @"GoAir(G8)", 
                    @"Indigo(6E)", 
                    @"HongKong Airline(HX)", 
                    @"AirIndia Express(IX)", 
                    @"Safi Airline(4Q)",   
                    @"HahnAir(HR)", 
                    @"AirArabia(G9)", 
                    @"Air Asia(AK)", 
                    @"Malindo Air(OD)", 
                    @"Kam Air(RQ)"

                    
                    };
            // Both sides are lowercased, so "EK" and "ek" match alike. An empty text is contained
            // in every entry, so it selects the whole list, which the next step trims to the first
            // seven.
            List<string> airlineAutoComplete = Airline.Where(x => x.ToLower().Contains(text.ToLower())).ToList();

            // Caps the suggestions at seven. Example: with 12 matches, RemoveRange(7, 5) drops
            // indices 7 to 11 and keeps the first seven in list order.
            if (airlineAutoComplete.Count > 7)
            {

                airlineAutoComplete.RemoveRange(7, airlineAutoComplete.Count - 7);
            }
            return airlineAutoComplete.ToArray();

        }

    }

}



        #region ---classes---
    
    /// <summary>
    /// Row shape for the city search response. returnCityArray reads only AutoCompleteName; the
    /// other properties are filled when the JSON carries matching names and keep their defaults
    /// otherwise.
    /// </summary>
    public class AutoCompleteClass
    {
        /// <summary>
        /// Backing fields for the hand-written properties below; busCityName and busCityCode are
        /// auto-properties and have none.
        /// </summary>
        private int m_ID;
        private string m_AutoCompleteName;
        private string m_AutoCompleteCode;
        private string m_Country;
        private string m_HName;
        private string m_airlineCode;
        private string m_airlineName;
        private string m_CountryCode;
        private string m_CityCode;
        private string m_CityName;
        private string m_SearType;

        public int ID
        {
            get { return m_ID; }
            set { m_ID = value; }
        }
        public string AutoCompleteName
        {
            get { return m_AutoCompleteName; }
            set { m_AutoCompleteName = value; }
        }

        public string AutoCompleteCode
        {
            get { return m_AutoCompleteCode; }
            set { m_AutoCompleteCode = value; }
        }

        public string Country
        {
            get { return m_Country; }
            set { m_Country = value; }
        }

        public string HName
        {
            get { return m_HName; }
            set { m_HName = value; }
        }


        /// <summary>
        /// Json.NET binds property names case-insensitively by default, so JSON "airlineCode" or
        /// "AirLineCode" still fills this property.
        /// </summary>
        public string airLineCode
        {
            get { return m_airlineCode; }
            set { m_airlineCode = value; }
        }

        public string airLineName
        {
            get { return m_airlineName; }
            set { m_airlineName = value; }
        }


        /// <summary>
        /// busCityCode and ID are the only numeric properties; every other one is a string.
        /// </summary>
        public string busCityName { get; set; }
        public int busCityCode { get; set; }




        public string CountryCode
        {
            get { return m_CountryCode; }
            set { m_CountryCode = value; }
        }

        public string CityCode
        {
            get { return m_CityCode; }
            set { m_CityCode = value; }
        }

        public string CityName
        {
            get { return m_CityName; }
            set { m_CityName = value; }
        }

        public string SearType
        {
            get { return m_SearType; }
            set { m_SearType = value; }
        }

    }



         #endregion
