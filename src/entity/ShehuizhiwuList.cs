/*
 * Row for one social post: an int sequence number and string fields, dates included, stored
 * unchecked.
 */
namespace SYNOLOR.entity {
    //社会职务
    class ShehuizhiwuList {
        //序号
        public int xuhao { get; set; }
        //职务名称
        public string zw { get; set; }
        //开始时间
        public string start { get; set; }
        //结束时间
        public string end { get; set; }
        //工作单位
        public string dw { get; set; }
        //学术团体
        public string lb { get; set; }
        /// <summary>
        /// Extra free-text field, null until set.
        /// </summary>
        public string province { get; set; }
    }
}
