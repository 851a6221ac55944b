/*
 * Holds one passenger's TITLE, FNAME, LNAME, AGE and PAXTYPE values, all kept as strings.
 */
namespace b2bMobile
{
    public class PaxInformation
    {
        public string TITLE { get; set; }
        public string FNAME { get; set; }
        public string LNAME { get; set; }
        public string AGE { get; set; }
        public string PAXTYPE { get; set; }
    }
}
