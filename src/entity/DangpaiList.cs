/*
 * Row for one party entry; start and end are kept as strings, so no date checks happen here.
 */
namespace SYNOLOR.entity {
    //党派列表
    class DangpaiList {
        //序号
        public int xuhao { get; set; }
        public string zw { get; set; }
        //开始时间
        public string start { get; set; }
        //结束时间
        public string end { get; set; }
        //会id
        public string dpId { get; set; }
        //会名称
        public string dpmc { get; set; }
    }
}
