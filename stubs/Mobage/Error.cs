// Stand-in for the Mobage SDK's Error: the reason a call failed.
namespace Mobage
{
    public class Error
    {
        public Error(string description)
        {
            this.description = description;
        }

        public string description { get; private set; }
    }
}
