/*
 * Two plain records with no logic: a list entry with uuid, string id, int sequence number, name
 * and count, and a member row with more string fields.
 */
namespace SYNOLOR.entity {
    class LxWyyList {
        public string uuid { get; set; }
        public int xuhao { get; set; }
        public string id { get; set; }
        public string name { get; set; }
        /// <summary>
        /// Text here, unlike the int count in CandidateList and DeptList.
        /// </summary>
        public string count { get; set; }
    }

    /// <summary>
    /// Member row; zcId is stored next to zcmc and zc with no link between them enforced.
    /// </summary>
    class LxWyyMemberList {
        public string id { get; set; }
        public int xuhao { get; set; }
        public string name { get; set; }
        public string unit { get; set; }
        public string major { get; set; }
        public string zcId { get; set; }
        public string zcmc { get; set; }
        public string zw { get; set; }
        public string zc { get; set; }
    }
}
