/*
 * Record of an int sequence number and three strings, with no behavior.
 */
namespace SYNOLOR.entity {
    class ZhongyaochengguoList {
        public int xuhao { get; set; }
        public string chengguo { get; set; }
        public string gongxian { get; set; }
        public string name { get; set; }
    }
}
