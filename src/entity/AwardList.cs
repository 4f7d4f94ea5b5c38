/*
 * Plain data holder with an int sequence field and nine string auto-properties; it has no logic
 * and no validation.
 */
namespace SYNOLOR.entity {
    class AwardList {

        public int xuhao { get; set; }
        public string year { get; set; }
        public string name { get; set; }
        public string type { get; set; }
        public string level { get; set; }
        public string zhengshu { get; set; }
        public string paiming { get; set; }
        public string partner { get; set; }
        public string gongxian { get; set; }
        public string other { get; set; }
    }
}
