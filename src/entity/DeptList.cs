/*
 * Row of unit data: name, person in charge, an int count, and the channel as both text and an ID.
 */
namespace SYNOLOR.entity {
    class DeptList {
        //单位名称
        public string name { get; set; }
        //负责人
        public string fzr { get; set; }
        //数量
        public int count { get; set; }
        //渠道
        public string qudao { get; set; }
        //渠道ID
        public string qudaoId { get; set; }
    }
}
