/*
 * Plain property bag describing one info item by id, control id, type, title and description.
 */
namespace BrideLor
{
    public class InfoModel
    {
        public InfoModel()
        {
        }

        public int Id { get; set; }

        public string CtrlId { get; set; }

        public string InfoType { get; set; }

        public string Title { get; set; }

        public string Description { get; set; }
    }
}
