/*
 * Record of an int sequence number and five strings, two of them IDs; it holds data only.
 */
namespace SYNOLOR.entity {
    class YuanshiyijianList {
        public int xuhao { get; set; }
        public string yuanshiId { get; set; }
        public string xuebuId { get; set; }
        public string yijian { get; set; }
        public string xuebu { get; set; }
        public string name { get; set; }
    }
}
