/*
 * Record of an int sequence number plus nine string fields; it has no validation or behavior of
 * its own.
 */
namespace SYNOLOR.entity {
    class EssayList {
        public int xuhao { get; set; }
        public string year { get; set; }
        public string name { get; set; }
        public string paiming { get; set; }
        public string partner { get; set; }
        public string tongxun { get; set; }
        public string first { get; set; }
        public string kanwu { get; set; }
        public string other { get; set; }
        public string gongxian { get; set; }
    }
}
