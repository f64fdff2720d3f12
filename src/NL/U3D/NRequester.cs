/*
 * Plain holders pairing a request name and parameter with a result slot; Requester_Old fills name
 * and parameter through its constructor and starts Result at null.
 */
namespace NL.U3D
{
    public class NRequester
    {
        public string Name;
        public object Param;
        public object Result;
    }

    public class Requester_Old
    {
        public string Name;
        public object Param;
        public object Result;
        public Requester_Old(string _name, object _param)
        {
            Name = _name;
            Param = _param;
            Result = null;
        }
    }

}
