/*
 * Mutable row of a candidate list: a selection flag, int sequence number and ID, many text fields,
 * an int count, and an OleDb command that the object holds but never creates, runs or disposes
 * itself.
 */
namespace SYNOLOR.entity {
    //候选人列表
    class CandidateList {
        /// <summary>
        /// Defaults to false, so a newly built row starts unselected.
        /// </summary>
        public bool isSelected { get; set; }
        public string param { get; set; }
        //序号
        public int index { get; set; }
        //编号
        public int ID { get; set; }
        //UUID
        public string UUID { get; set; }
        //姓名
        public string name { get; set; }
        //性别
        public string gender { get; set; }
        //出生年月
        public string birth { get; set; }
        //人员类别
        public string type { get; set; }
        //身份证号
        public string number { get; set; }
        //学部类别
        public string xuebu { get; set; }
        //提交单位名称
        public string tjdwmc { get; set; }
        //提交单位负责人
        public string tjdwfzr { get; set; }
        //无异议回复
        public string wyh { get; set; }
        //无异议回复记录的编号
        public string wyhId { get; set; }
        //人数
        public int count { get; set; }
        //学长推荐意见
        public string opinion { get; set; }
        //渠道
        public string qudao { get; set; }
        //渠道名称
        public string qudaoName { get; set; }
        /// <summary>
        /// Plain text like the other descriptive fields; no format is enforced here.
        /// </summary>
        public string yuanshi { get; set; }

        /// <summary>
        /// 计算重复次数需要用到的临时变量
        /// </summary>
        public System.Data.OleDb.OleDbCommand ownCmd { get; set; }
    }
}
