// Stand-in for the page editor's page element (see Manager.cs).
namespace PageEditor.Model
{
    public class Element
    {
        public string Id { get; set; }
        public string Name { get; set; }
    }
}
