/*
 * Pairs a string ID with a text field named 名称; both start as null.
 */
namespace SYNOLOR.entity {
    class DropDownList {
        public string ID { get; set; }
        public string 名称 { get; set; }
    }
}
