// Stand-in for the maker's B2B server, which can't be had here: its SOAP web service
// (service1.asmx), its city search (/Flight/search) and its card payment gateway. One HttpListener
// program on this machine; every answer is computed from the request, the data file and the records
// kept in memory of what the app sends. The gateway answers unpaid (declined): only a test's own
// call (GatewayPays) makes it pay.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Net;
using System.Security.Cryptography;
using System.Text;
using System.Web;
using System.Xml.Linq;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

namespace Server
{
    public static class Program
    {
        public static void Main(string[] args)
        {
            var port = args.Length > 0 ? args[0] : "8089";
            var server = new B2BServer("http://127.0.0.1:" + port + "/", Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "data.json"));
            server.Start();
            Console.WriteLine("B2B server stand-in on http://127.0.0.1:" + port + "/");
            System.Threading.Thread.Sleep(System.Threading.Timeout.Infinite);
        }
    }

    public class B2BServer
    {
        static readonly XNamespace Soap = "http://schemas.xmlsoap.org/soap/envelope/";
        static readonly XNamespace Tns = "http://tempuri.org/";
        readonly HttpListener listener = new HttpListener();
        readonly string prefix;
        readonly JObject data;
        readonly List<JObject> agents;
        readonly Dictionary<string, JObject> searches = new Dictionary<string, JObject>();
        readonly Dictionary<string, JObject> priced = new Dictionary<string, JObject>();
        readonly List<JObject> tickets = new List<JObject>();
        readonly List<JObject> uploads = new List<JObject>();
        readonly List<JObject> recharges = new List<JObject>();
        readonly Dictionary<string, JObject> orders = new Dictionary<string, JObject>();
        int serial = 1000;

        /// <summary>When set (only by a test's own call) the gateway accepts the card.</summary>
        public bool GatewayPays { get; set; }

        public B2BServer(string prefix, string dataFile)
        {
            this.prefix = prefix;
            data = JObject.Parse(File.ReadAllText(dataFile));
            agents = data["agents"].Cast<JObject>().ToList();
            listener.Prefixes.Add(prefix);
        }

        public void Start()
        {
            listener.Start();
            listener.BeginGetContext(OnRequest, null);
        }

        public void Stop() { listener.Stop(); }

        void OnRequest(IAsyncResult ar)
        {
            HttpListenerContext context;
            try { context = listener.EndGetContext(ar); } catch (Exception) { return; }
            listener.BeginGetContext(OnRequest, null);
            try
            {
                lock (this) Answer(context);
            }
            catch (Exception e)
            {
                // Any failure answers 500 with the exception's message as plain text, whereas an
                // ASP.NET .asmx service answers a failed SOAP call with a soap:Fault envelope in
                // XML.
                Send(context.Response, 500, "text/plain", e.Message);
            }
        }

        void Answer(HttpListenerContext context)
        {
            var request = context.Request;
            var path = request.Url.AbsolutePath;
            if (path.EndsWith("service1.asmx", StringComparison.OrdinalIgnoreCase) && request.HttpMethod == "POST")
            {
                // The method is chosen by the local name of the body's first element, and the
                // SOAPAction header is never read, whereas an ASP.NET .asmx service routes on that
                // header by default.
                var body = XDocument.Load(request.InputStream).Root.Element(Soap + "Body").Elements().First();
                var result = Call(body.Name.LocalName, body);
                var response = new XElement(Tns + body.Name.LocalName + "Response", new XElement(Tns + body.Name.LocalName + "Result", ToXml(result)));
                var envelope = new XElement(Soap + "Envelope", new XAttribute(XNamespace.Xmlns + "soap", Soap), new XElement(Soap + "Body", response));
                Send(context.Response, 200, "text/xml; charset=utf-8", "<?xml version=\"1.0\" encoding=\"utf-8\"?>" + envelope);
            }
            else if (path.Equals("/Flight/search", StringComparison.OrdinalIgnoreCase))
            {
                var text = (request.QueryString["CityCode"] ?? "").Trim();
                int max;
                if (!int.TryParse(request.QueryString["maxlength"], out max)) max = 10;
                var rows = data["cities"].Where(c => ((string)c["Code"]).StartsWith(text, StringComparison.OrdinalIgnoreCase) || ((string)c["Name"]).IndexOf(text, StringComparison.OrdinalIgnoreCase) >= 0)
                    .Take(max).Select(c => new { AutoCompleteName = c["Name"] + "(" + c["Code"] + ")," + c["Country"], AutoCompleteCode = (string)c["Code"], CityName = (string)c["Name"], CountryCode = (string)c["Country"] });
                Send(context.Response, 200, "application/json", JsonConvert.SerializeObject(rows));
            }
            else if (path == "/pg/pay" && request.HttpMethod == "POST")
            {
                string form;
                using (var reader = new StreamReader(request.InputStream)) form = reader.ReadToEnd();
                var location = Pay(HttpUtility.ParseQueryString(form));
                context.Response.Redirect(location);
                context.Response.Close();
            }
            else Send(context.Response, 404, "text/plain", "Not found");
        }

        static void Send(HttpListenerResponse response, int status, string type, string text)
        {
            var bytes = Encoding.UTF8.GetBytes(text);
            response.StatusCode = status;
            response.ContentType = type;
            response.ContentLength64 = bytes.Length;
            response.OutputStream.Write(bytes, 0, bytes.Length);
            response.Close();
        }

        static object ToXml(object result)
        {
            if (result is string[]) return ((string[])result).Select(s => new XElement(Tns + "string", s));
            var fields = result as IDictionary<string, object>;
            if (fields != null) return fields.Select(f => new XElement(Tns + f.Key, Convert.ToString(f.Value, CultureInfo.InvariantCulture)));
            return Convert.ToString(result, CultureInfo.InvariantCulture);
        }

        JObject Agent(string id) { return agents.FirstOrDefault(a => string.Equals((string)a["UserId"], id, StringComparison.OrdinalIgnoreCase)); }
        string Next(string kind) { return kind + (++serial); }

        object Call(string method, XElement body)
        {
            Func<string, string> p = name => (string)body.Element(Tns + name) ?? "";
            Func<string, string, string> o = (obj, name) => (string)body.Element(Tns + obj).Element(Tns + name) ?? "";
            switch (method)
            {
                case "UserLoginSOLLEZO": return Login(p("userid"), p("password"));
                case "RegisterAgent": return Register(body.Element(Tns + "objRegister"));
                case "ForgotPassword":
                    var who = Agent(o("objForgotPassword", "Userid"));
                    return who != null && (string)who["Mobile"] == o("objForgotPassword", "Mobile") && string.Equals((string)who["Email"], o("objForgotPassword", "Email"), StringComparison.OrdinalIgnoreCase)
                        ? "Your password has been sent to your email id " + who["Email"] + "." : "UNSUCCESSFUL";
                case "AgencyDetails":
                    var agent = Agent(p("AgentId"));
                    return new Dictionary<string, object> { { "CREDITLIMIT", (decimal)agent["CreditLimit"] }, { "AGENCYNAME", agent["AgencyName"] }, { "NAME", agent["Name"] }, { "MOBILENO", agent["Mobile"] }, { "PANNO", agent["Pan"] }, { "EMAILID", agent["Email"] } };
                case "Availibility": return Availability(p);
                case "Pricing": return Pricing(p("SelectedFlight"), p("AgentId"));
                case "MaterInsertDomestic":
                case "MaterInsertInternational": return MasterEntry(p("PaxInfo"), p("OBTrackId"), p("IBTrackId"), p("Email"), p("Mobile"));
                case "DomesticBooking":
                case "InternationalBooking": return Book(p("OBTrackId"), p("IBTrackId"), p("AgentId"));
                case "GetTicketReport": return JsonConvert.SerializeObject(tickets.Where(t => (string)t["AgentId"] == p("AgentId")).Select(t => t["Report"]));
                case "AgentDealSheetDom":
                case "AgentDealSheetIntl": return JsonConvert.SerializeObject(data["deals"].Where(d => (string)d["Type"] == p("Type") && (string)d["DealType"] == p("DealType")));
                case "GetBank": return new[] { "Select Bank" }.Concat(data["banks"].Select(b => (string)b["BankName"])).ToArray();
                case "GetBranchDetails":
                    var bank = data["banks"].First(b => (string)b["BankName"] == p("BankName"));
                    return new Dictionary<string, object> { { "AccountNumber", bank["AccountNumber"] }, { "BranchName", bank["BranchName"] } };
                case "InsertUploadDetails": return Upload(body.Element(Tns + "objInsertUpload"));
                case "GetUploadReport": return JsonConvert.SerializeObject(uploads.Where(u => (string)u["AgencyID"] == p("AgentId")).Select(u => new { Date = u["Date"], Time = u["Time"], ModeOfPayment = u["ModeOfPayment"], Amount = u["Amount"], Status = u["Status"] }));
                case "InsertDth":
                case "InsertBill": return Recharge(p);
                case "GetUtilityReport": return JsonConvert.SerializeObject(recharges.Where(r => (string)r["AgentId"] == p("AgentId")).Select(r => r["Report"]));
                case "GetPGDetails": return PGOrder(p("AgentId"), double.Parse(p("Amount"), CultureInfo.InvariantCulture), p("CustomerName"));
                case "GetPGResponseDetails":
                    JObject order;
                    return orders.TryGetValue(p("OrderId"), out order) ? JsonConvert.SerializeObject(new[] { order["Response"] }) : "[]";
                default: throw new InvalidOperationException("No method " + method);
            }
        }

        object Login(string userid, string password)
        {
            var agent = Agent(userid);
            if (agent == null || !(bool)agent["Active"]) return new Dictionary<string, object> { { "UserId", "Not a Valid ID" }, { "Password", "" } };
            if ((string)agent["Password"] != password) return new Dictionary<string, object> { { "UserId", agent["UserId"] }, { "Password", "incorrect password" } };
            var fields = new[] { "UserId", "AgencyName", "UserType", "TypeId", "DistrId", "Type", "EMVPG", "EMVPGSRV" };
            var login = fields.ToDictionary(f => f, f => (object)(string)agent[f]);
            login["Password"] = "valid";
            return login;
        }

        string Register(XElement form)
        {
            Func<string, string> f = name => ((string)form.Element(Tns + name) ?? "").Trim();
            if (agents.Any(a => string.Equals((string)a["Email"], f("Email"), StringComparison.OrdinalIgnoreCase) || (string)a["Mobile"] == f("Mobile")))
                return "You Have Alreday Registered with TravelHub";
            var id = "AG" + (1001 + agents.Count);
            agents.Add(new JObject { ["UserId"] = id, ["Password"] = f("Password"), ["Active"] = false, ["AgencyName"] = f("AgencyName"), ["Name"] = f("FName") + " " + f("LName"),
                ["Email"] = f("Email"), ["Mobile"] = f("Mobile"), ["Pan"] = f("Pan"), ["SalesPerson"] = f("SalesPerson"), ["CreditLimit"] = 0 });
            return id + "/Registration Sucessful";
        }

        string Availability(Func<string, string> p)
        {
            var agent = Agent(p("AgentId"));
            var search = new JObject { ["Journey"] = p("JourneyType"), ["Trip"] = p("Trip"), ["Adult"] = int.Parse(p("Adult")), ["Child"] = int.Parse(p("Child")), ["Infant"] = int.Parse(p("Infant")) };
            searches[p("AgentId")] = search;
            var type = agent == null ? "" : (string)agent["Type"];
            Func<string, string, string, List<JObject>> leg = (from, to, date) => data["flights"]
                .Where(f => (string)f["From"] == from && (string)f["To"] == to && (p("Airline") == "" || (string)f["Carrier"] == p("Airline")))
                .Select(f => Row((JObject)f, date, search, type)).ToList();
            var outbound = leg(p("Origin"), p("Destination"), p("DepartureDate"));
            if (p("Trip") != "R") return JsonConvert.SerializeObject(new[] { Number(outbound) });
            var inbound = leg(p("Destination"), p("Origin"), p("ReturnDate"));
            if (p("JourneyType") == "D" && p("RoundTripFare") != "GDSRTF" && p("RoundTripFare") != "LCCRTF")
                return JsonConvert.SerializeObject(new[] { Number(outbound), Number(inbound) });
            var pairs = new List<JObject>();
            foreach (var o in outbound)
                foreach (var i in inbound.Where(i => (string)i["MarketingCarrier"] == (string)o["MarketingCarrier"]))
                {
                    var line = pairs.Count / 2 + 1;
                    var a = (JObject)o.DeepClone();
                    var b = (JObject)i.DeepClone();
                    foreach (var figure in Figures) a[figure] = b[figure] = (double)o[figure] + (double)i[figure];
                    a["LineNumber"] = b["LineNumber"] = line;
                    b["Flight"] = "2";
                    pairs.Add(a);
                    pairs.Add(b);
                }
            return JsonConvert.SerializeObject(new[] { pairs });
        }

        static readonly string[] Figures = { "TotalFare", "NetFare", "TotMrkUp", "TotDis", "TotCB", "TotTds", "AdtBfare", "AdtFSur", "AdtTax", "ChdBFare", "ChdFSur", "ChdTax", "InfBfare", "InfFSur", "InfTax" };

        static List<JObject> Number(List<JObject> rows)
        {
            for (int i = 0; i < rows.Count; i++) rows[i]["LineNumber"] = i + 1;
            return rows;
        }

        /// <summary>A timetable flight as a fare row for the passengers, with the agent's deal.</summary>
        JObject Row(JObject f, string date, JObject search, string agentType)
        {
            int adults = (int)search["Adult"], children = (int)search["Child"], infants = (int)search["Infant"];
            double fare = (double)f["Fare"], tax = (double)f["Tax"], fsur = (double)f["FSur"];
            double chd = Math.Round(fare * 0.75), inf = Math.Round(fare * 0.1), infTax = Math.Round(tax * 0.25);
            var deal = data["deals"].FirstOrDefault(d => (string)d["Type"] == agentType && (string)d["Airline"] == (string)f["Carrier"]
                && (string)d["DealType"] == ((string)search["Journey"] == "D" ? "Domestic" : "CommissionPLB"));
            Func<string, double> rate = k => deal == null ? 0 : double.Parse((string)deal[k], CultureInfo.InvariantCulture);
            var total = adults * (fare + tax + fsur) + children * (chd + tax + fsur) + infants * (inf + infTax);
            var discount = Math.Round((adults * fare + children * chd) * rate("DisBasic") / 100 + (adults + children) * fsur * rate("DisYQ") / 100, 2);
            var cashBack = (adults + children) * rate("CashBack");
            var tds = Math.Round(discount * 0.05, 2);
            var dep = TimeSpan.Parse((string)f["Dep"]);
            var duration = TimeSpan.Parse((string)f["Arr"]) - dep;
            if (duration < TimeSpan.Zero) duration += TimeSpan.FromDays(1);
            Func<string, string> city = code => (string)data["cities"].First(c => (string)c["Code"] == code)["Name"];
            return new JObject
            {
                ["Leg"] = "1", ["Flight"] = "1", ["Child"] = children, ["Infant"] = infants,
                ["OrgDestFrom"] = f["From"], ["OrgDestTo"] = f["To"], ["DepartureTime"] = f["Dep"], ["ArrivalTime"] = f["Arr"], ["Departure_Date"] = date,
                ["DepartureTerminal"] = "T1", ["ArrivalTerminal"] = "T2", ["DepartureCityName"] = city((string)f["From"]), ["ArrivalCityName"] = city((string)f["To"]),
                ["FlightIdentification"] = f["Number"], ["MarketingCarrier"] = f["Carrier"], ["OperatingCarrier"] = f["Carrier"], ["ValiDatingCarrier"] = f["Carrier"],
                ["AirLineName"] = f["Name"], ["Stops"] = "Non-Stop", ["TotDur"] = duration.ToString(@"h\:mm"), ["AdtFareType"] = (bool)f["Refundable"] ? "Refundable" : "Non Refundable",
                ["TotalFare"] = total, ["NetFare"] = total - discount - cashBack + tds, ["TotMrkUp"] = 0.0, ["TotDis"] = discount, ["TotCB"] = cashBack, ["TotTds"] = tds,
                ["AdtBfare"] = fare, ["AdtFSur"] = fsur, ["AdtTax"] = tax + fsur, ["ChdBFare"] = chd, ["ChdFSur"] = fsur, ["ChdTax"] = tax + fsur,
                ["InfBfare"] = inf, ["InfFSur"] = 0.0, ["InfTax"] = infTax
            };
        }

        string Pricing(string selected, string agentId)
        {
            JObject search;
            if (Agent(agentId) == null || !searches.TryGetValue(agentId, out search)) return "UNSUCESSFULL";
            var parts = selected.Split(new[] { "INBOUNDCONTAININGBOOKING" }, StringSplitOptions.None);
            List<JObject> outbound, inbound;
            try
            {
                outbound = JsonConvert.DeserializeObject<List<JObject>>(parts[0]);
                inbound = parts.Length > 1 ? JsonConvert.DeserializeObject<List<JObject>>(parts[1]) : new List<JObject>();
            }
            catch (JsonException) { return "UNSUCESSFULL"; }
            if (outbound == null || outbound.Count == 0) return "UNSUCESSFULL";
            var ob = Next("OB");
            var ib = inbound.Count > 0 ? Next("IB") : "";
            priced[ob] = new JObject { ["Agent"] = agentId, ["Search"] = search, ["Legs"] = new JArray(outbound.Concat(inbound)), ["IB"] = ib };
            return JsonConvert.SerializeObject(new[] { new { OBTRACKID = ob, IBTRACKID = ib, Adult = (int)search["Adult"], Child = (int)search["Child"], Infant = (int)search["Infant"],
                FTYPE = ib == "" ? "OneWay" : "RoundTrip", AgentId = agentId, Trip = (string)search["Journey"] } });
        }

        string MasterEntry(string paxJson, string ob, string ib, string email, string mobile)
        {
            JObject booking;
            if (!priced.TryGetValue(ob, out booking) || (ib != "" && (string)booking["IB"] != ib)) return "MASTER ENTRY FAILED";
            var pax = JArray.Parse(paxJson);
            var search = (JObject)booking["Search"];
            if (pax.Count != (int)search["Adult"] + (int)search["Child"] + (int)search["Infant"] || email == "" || mobile == "") return "MASTER ENTRY FAILED";
            booking["Pax"] = pax;
            return "MASTER ENTRY SUCESSFULL";
        }

        /// <summary>Tickets the priced flights for the passengers entered, charged to the agent's credit.</summary>
        string Book(string ob, string ib, string agentId)
        {
            JObject booking;
            if (!priced.TryGetValue(ob, out booking) || booking["Pax"] == null) return "Booking failed: no passengers were entered for this itinerary.";
            var agent = Agent(agentId);
            var legs = booking["Legs"].Cast<JObject>().ToList();
            var fare = legs.Where(l => (string)l["Flight"] == "1").Sum(l => (double)l["NetFare"]);
            var now = DateTime.Now;
            var order = Next("ORD");
            var pnr = "PNR" + (serial * 7919 % 1000000).ToString("D6");
            var report = new JObject { ["OrderId"] = order, ["sector"] = string.Join(" / ", legs.Select(l => l["OrgDestFrom"] + "-" + l["OrgDestTo"])), ["GdsPnr"] = pnr, ["AirlinePnr"] = pnr.Substring(3),
                ["VC"] = legs[0]["ValiDatingCarrier"], ["TripType"] = ib == "" ? "OneWay" : "RoundTrip", ["Trip"] = booking["Search"]["Journey"], ["TotalAfterDis"] = fare.ToString(CultureInfo.InvariantCulture),
                ["ExecutiveId"] = agent["Executive"], ["CreateDate"] = now.ToString("dd/MM/yyyy"), ["CreatedTime"] = now.ToString("HH:mm") };
            tickets.Add(new JObject { ["AgentId"] = agentId, ["Report"] = report });
            if ((decimal)agent["CreditLimit"] < (decimal)fare)
            {
                report["Status"] = "Rejected";
                return "Booking failed: your balance is not sufficient for this booking of Rs. " + fare + ".";
            }
            report["Status"] = "Confirm";
            agent["CreditLimit"] = (decimal)agent["CreditLimit"] - (decimal)fare;
            var pax = (JArray)booking["Pax"];
            booking.Remove("Pax");
            var rows = from leg in legs
                       from p in pax
                       select new { OrderId = order, GdsPnr = pnr, AirlinePnr = pnr.Substring(3), Status = "Confirm", BookingDate = now.ToString("dd/MM/yyyy"), BookingTime = now.ToString("HH:mm"),
                           PaxName = string.Join(" ", new[] { (string)p["TITLE"], (string)p["FNAME"], (string)p["LNAME"] }), PaxType = (string)p["PAXTYPE"], TicketNumber = "098-" + (++serial).ToString("D10"),
                           TotalBookingCost = fare.ToString(CultureInfo.InvariantCulture), VC = (string)leg["ValiDatingCarrier"], DEPDATE = (string)leg["Departure_Date"],
                           DEPTIME = (string)leg["DepartureTime"], SECTOR = leg["OrgDestFrom"] + "-" + leg["OrgDestTo"] };
            return JsonConvert.SerializeObject(rows.ToList());
        }

        string Upload(XElement form)
        {
            var upload = new JObject(form.Elements().Select(e => new JProperty(e.Name.LocalName, e.Value)));
            int amount;
            if (Agent((string)upload["AgencyID"]) == null || !int.TryParse((string)upload["Amount"], out amount) || amount <= 0) return "UNSUCESSFULL";
            upload["Date"] = DateTime.Now.ToString("dd/MM/yyyy");
            upload["Time"] = DateTime.Now.ToString("HH:mm");
            uploads.Add(upload);
            return "SUCESSFULL";
        }

        /// <summary>A recharge or bill payment, charged to the agent's credit.</summary>
        string Recharge(Func<string, string> p)
        {
            var agent = Agent(p("AgentId"));
            decimal amount;
            if (agent == null || p("ProductNo") == "" || !decimal.TryParse(p("Amount"), out amount) || amount <= 0) return "";
            if ((decimal)agent["CreditLimit"] < amount) return "Transaction Failed!<br/>Your balance is not sufficient.";
            agent["CreditLimit"] = (decimal)agent["CreditLimit"] - amount;
            var order = Next("RC");
            recharges.Add(new JObject { ["AgentId"] = p("AgentId"), ["Report"] = new JObject { ["ORDERID"] = order, ["OPREATOR"] = p("Operator"), ["AMOUNT"] = p("Amount"),
                ["PRODUCTNO"] = p("ProductNo"), ["SERVICE"] = p("Service"), ["CREATEDDATE"] = DateTime.Now.ToString("dd/MM/yyyy HH:mm") } });
            return (p("RechargeType") == "Bill" ? "Bill payment successful." : "Recharge successful.") + "<br/>Order Id: " + order + "<br/>Operator: " + p("Operator")
                + (p("State") == "" ? "" : "<br/>Circle: " + p("State")) + "<br/>Number: " + p("ProductNo") + "<br/>Amount: Rs. " + p("Amount");
        }

        string PGOrder(string agentId, double amount, string customer)
        {
            var agent = Agent(agentId);
            var m = data["merchant"];
            var order = Next("PG");
            var txn = "ME" + order;
            orders[order] = new JObject { ["Agent"] = agentId, ["TxnId"] = txn, ["Amount"] = amount, ["Response"] = new JObject { ["ORDERID"] = order, ["TXNID"] = "", ["TXNCODE"] = "",
                ["Status"] = "Request", ["Response"] = "", ["Amount"] = "", ["OriginalAmount"] = amount.ToString(CultureInfo.InvariantCulture), ["PaymentStatus"] = "" } };
            return JsonConvert.SerializeObject(new[] { new {
                MerchantID = m["MerchantID"], ME_TxnID = txn, ME_ReturnURLfrom = m["ReturnUrl"], PostUrl = prefix + "pg/pay", Version = m["Version"], API_KEY = m["API_KEY"],
                MerchToken = m["MerchToken"], MerchType = m["MerchType"], TxnType = m["TxnType"], ME_OrderID = order, CurrencyCode = m["CurrencyCode"], CountryCode = m["CountryCode"],
                ShipAddress1 = m["Address1"], ShipAddress2 = m["Address2"], ShipAddress3 = m["Address3"], ShipCity = m["City"], ShipZipCode = m["ZipCode"], ShipState = m["State"], ShipCountry = m["Country"],
                BillAddress1 = m["Address1"], BillAddress2 = m["Address2"], BillAddress3 = m["Address3"], BillCity = m["City"], BillZipCode = m["ZipCode"], BillState = m["State"], BillCountry = m["Country"],
                CustomerEmail = agent["Email"], CustomerMobile = agent["Mobile"], PayMedium = m["PayMedium"] } });
        }

        /// <summary>The gateway's card form: checks the order and its thumbprint, records the answer and sends the browser to the return address.</summary>
        string Pay(System.Collections.Specialized.NameValueCollection form)
        {
            var m = data["merchant"];
            var order = orders[form["ME_OrderID"]];
            var hash = form["MerchantID"] + "|" + form["TxnAmount"] + "|" + form["ME_TxnID"] + "|" + form["ME_ReturnURL"] + (string)m["ThumbPrintSalt"];
            var expected = string.Concat(SHA256.Create().ComputeHash(Encoding.Default.GetBytes(hash)).Select(x => x.ToString("X2")));
            var valid = expected == form["ThumbPrint"] && form["ME_TxnID"] == (string)order["TxnId"];
            var paid = valid && GatewayPays;
            var response = (JObject)order["Response"];
            response["TXNID"] = Next("TXN");
            response["TXNCODE"] = paid ? "00" : valid ? "05" : "96";
            response["Status"] = paid ? "SUCCESS" : "FAILED";
            response["PaymentStatus"] = paid ? "Approved" : valid ? "Declined" : "Invalid thumbprint";
            response["Amount"] = form["TxnAmount"];
            if (paid) uploads.Add(new JObject { ["AgencyID"] = order["Agent"], ["Amount"] = form["TxnAmount"], ["ModeOfPayment"] = "Card", ["Status"] = "Approved",
                ["Date"] = DateTime.Now.ToString("dd/MM/yyyy"), ["Time"] = DateTime.Now.ToString("HH:mm") });
            return (string)m["ReturnUrl"] + "?ME_OrderID=" + form["ME_OrderID"];
        }
    }
}
