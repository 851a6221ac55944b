/*
 * Declares plain data-holder classes for accounts, deals, agencies, reports and payment-gateway
 * requests and responses. Each member is a public auto-implemented property with no validation,
 * conversion or logic, so any rules about formats or required values must be enforced by whatever
 * code fills or reads these objects. Every property is a string except the agency credit limit,
 * which is a decimal.
 */
using System;

namespace BRIVETO
{
    /// <summary>
    /// Each property starts as null, and the class does not require any of them to be set or keep
    /// them consistent with each other.
    /// </summary>
    public class Login
    {
        public string UserId { get; set; }
        public string Password { get; set; }
        public string UserType { get; set; }
        public string TypeId { get; set; }
        public string AgencyName { get; set; }
        public string EmailId { get; set; }
        public string Mobile { get; set; }
        public string DistrId { get; set; }
        public string Type { get; set;}
        public string EMVPG { get; set; }
        public string EMVPGSRV { get; set; }
    }

    /// <summary>
    /// The discount, cashback and date values are held as text, so a caller must parse them before
    /// doing arithmetic or comparing date ranges, and an empty or malformed value is not rejected
    /// here.
    /// </summary>
    public class DealSheetPro
    {
        public string Airline { get; set; }
        public string AirlineName { get; set; }
        public string DisBasic { get; set; }
        public string DisYQ { get; set; }
        public string DisBYQ { get; set; }
        public string CashBack { get; set; }
        public string PlbBasic { get; set; }
        public string PlbBYQ { get; set; }
        public string StartDate { get; set; }
        public string EndDate { get; set; }
    }

    public class SalesPerson
    {
        public string Name { get; set; }
        public string Email { get; set; }
        public string Mobile { get; set; }
    }

    /// <summary>
    /// None of the three values is required by the class, so an instance with only one of them set
    /// is valid here.
    /// </summary>
    public class ForgotPassword
    {
        public string Userid { get; set; }
        public string Mobile { get; set; }
        public string Email { get; set; }
    }
    public class AgencyDetail
    {
        /// <summary>
        /// Unlike the string properties, which default to null, an unset decimal defaults to 0, so
        /// an agency whose limit was never assigned looks the same as one with a zero limit.
        /// </summary>
        public decimal CREDITLIMIT { get; set; }
        public string AGENCYNAME { get; set; }
        public string MOBILENO { get; set; }
        public string NAME { get; set; }
        public string EMAILID { get; set; }
        public string PWD { get; set; }
        public string PANNO { get; set; }
        public string SALESEXECID { get; set; }
    }

    public class UtilityReport
    {
        public string ORDERID { get; set; }
        public string OPREATOR { get; set; }
        /// <summary>
        /// The amount is text, so sorting or summing these rows needs parsing first; as strings,
        /// "9" sorts after "10".
        /// </summary>
        public string AMOUNT { get; set; }
        public string PRODUCTNO { get; set; }
        public string SERVICE { get; set; }
        public string CREATEDDATE { get; set; }
    }

    public class GetBranch
    {
        public string BranchName { get; set; }
        public string AccountNumber { get; set; }
        public string BankName { get; set; }
    }
    public class PGResponseDetails
    {
        public string ORDERID { get; set; }
        public string TXNID { get; set; }
        public string TXNCODE { get; set; }
        public string Status { get; set; }
        public string Response { get; set; }
        /// <summary>
        /// Both amounts are strings, so comparing them as text treats "100" and "100.00" as
        /// different values; parse them to numbers before checking whether they match.
        /// </summary>
        public string Amount { get; set; }
        public string OriginalAmount { get; set; }
        public string PaymentStatus { get; set; }
    }
    public class PGDetails
    {
        public string MerchantID { get; set; }
        public string ME_TxnID { get; set; }
        public string ME_ReturnURLfrom { get; set; }
        public string PostUrl { get; set; }
        public string Version { get; set; }
        public string API_KEY { get; set; }
        public string MerchToken { get; set; }
        public string MerchType { get; set; }
        public string TxnType { get; set; }
        public string ME_OrderID { get; set; }
        public string CurrencyCode { get; set; }
        public string CountryCode { get; set; }
        /// <summary>
        /// The shipping and billing address groups are independent properties; nothing copies one
        /// into the other, so setting only one group leaves the other group null.
        /// </summary>
        public string ShipAddress1 { get; set; }
        public string ShipAddress2 { get; set; }
        public string ShipAddress3 { get; set; }
        public string ShipCity { get; set; }
        public string ShipZipCode { get; set; }
        public string ShipState { get; set; }
        public string ShipCountry { get; set; }
        public string BillAddress1 { get; set; }
        public string BillAddress2 { get; set; }
        public string BillAddress3 { get; set; }
        public string BillCity { get; set; }
        public string BillZipCode { get; set; }
        public string BillState { get; set; }
        public string BillCountry { get; set; }
        public string CustomerEmail { get; set; }
        public string CustomerMobile { get; set; }
        public string PayMedium { get; set; }
    }
    public class UploadReport
    {
        /// <summary>
        /// The date and time are kept as separate strings, so building a single point in time means
        /// parsing and combining both.
        /// </summary>
        public string Date { get; set; }
        public string Time { get; set; }
        public string ModeOfPayment { get; set; }
        public string Amount { get; set; }
        public string Status { get; set; }
    }
}
