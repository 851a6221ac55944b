/*
 * Carries OBTRACKID and IBTRACKID strings, integer Adult, Child and Infant counts, and FTYPE,
 * AgentId and Trip strings together as one record.
 */
namespace b2bMobile
{
    public class PaxOutput
    {
        public string OBTRACKID { get; set; }
        public string IBTRACKID { get; set; }
        public int Adult { get; set; }
        public int Child { get; set; }
        public int Infant { get; set; }
        public string FTYPE { get; set; }
        public string AgentId { get; set; }
        public string Trip { get; set; }
    }
}
