/*
 * Row for one work-history entry; every field except the int sequence number is a string, dates
 * included.
 */
namespace SYNOLOR.entity {
    //工作经历
    class JingliList {
        //序号
        public int xuhao { get; set; }
        //开始时间
        public string start { get; set; }
        //结束时间
        public string end { get; set; }
        //工作单位名称
        public string dw { get; set; }
        //现职务
        public string xzzw { get; set; }
        //历任教学职务
        public string jszw { get; set; }
        //历任教授职称
        public string jszcId { get; set; }
        /// <summary>
        /// Kept as a separate string beside jszcId; nothing here keeps the two consistent.
        /// </summary>
        public string jszcMc { get; set; }
        /// <summary>
        /// A third string in the same group; no relation among the three is enforced.
        /// </summary>
        public string jszcV { get; set; }
        //国别
        public string country { get; set; }
        //科研工作所在的一级学科名称
        public string kygz { get; set; }
    }
}
