/*
 * Row for one part-time post: sequence number, post name, start and end as text, and unit name.
 */
namespace SYNOLOR.entity {
    class JianzhiList {
        //序号
        public int xuhao { get; set; }
        //兼职名称
        public string zw { get; set; }
        //开始时间
        public string start { get; set; }
        //结束时间
        public string end { get; set; }
        //单位名称
        public string dw { get; set; }
    }
}
