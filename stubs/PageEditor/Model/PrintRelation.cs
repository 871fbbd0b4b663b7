// Stand-in for the page editor's print relation (see Manager.cs): which field (Key) of which source
// (Type: an entity, or a page element kind) fills which printed column (Relation), per print (Flag).
namespace PageEditor.Model
{
    public class PrintRelation
    {
        public int Id { get; set; }
        public string Flag { get; set; }
        public string Type { get; set; }
        public string Key { get; set; }
        public string Relation { get; set; }
    }
}
