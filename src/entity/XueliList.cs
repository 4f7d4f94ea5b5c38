/*
 * Row for one education entry: int sequence number, text dates, country, school and major, plus
 * two ID and text pairs.
 */
namespace SYNOLOR.entity {
    class XueliList {
        //序号
        public int xuhao { get; set; }
        //开始时间
        public string start { get; set; }
        //结束时间
        public string end { get; set; }
        //国别
        public string country { get; set; }
        //学校
        public string school { get; set; }
        //专业
        public string major { get; set; }
        /// <summary>
        /// Each ID sits next to its text value; nothing here keeps a pair in step.
        /// </summary>
        public string xueliId { get; set; }
        public string xueli { get; set; }
        public string xueweiId { get; set; }
        public string xuewei { get; set; }
    }
}
