// Stand-in for the Mobage SDK's ItemData: a bank item, known by its id.
namespace Mobage
{
    public class ItemData
    {
        public string id;
    }
}
