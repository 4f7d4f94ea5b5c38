/*
 * Flat record of twelve string auto-properties and no behavior; even age and birth are text, so
 * any parsing is up to the caller.
 */
namespace SYNOLOR.entity {
    class CandidateExportEntity {
        public string id { get; set; }
        public string name { get; set; }
        public string sex { get; set; }
        public string age { get; set; }
        public string skill { get; set; }
        public string xuebu { get; set; }
        public string yuanshi { get; set; }
        public string qudao { get; set; }
        public string dept { get; set; }
        public string dw { get; set; }
        public string national { get; set; }
        public string birth { get; set; }
    }
}
