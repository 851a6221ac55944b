/*
 * Pairs an integer PAXCNT with three strings: PAXTYPE, PAXIDEN and PAXDETAILS.
 */
namespace b2bMobile
{
    public class PaxNo
    {
        public int PAXCNT { get; set; }
        public string PAXTYPE { get; set; }
        public string PAXIDEN { get; set; }
        public string PAXDETAILS { get; set; }
    }
}
