// Stand-in for Rewired.Controller (Rewired input plugin): one input device known to Rewired.
namespace Rewired
{
    public abstract class Controller
    {
        private readonly int _id;
        private readonly string _name;
        private readonly ControllerType _type;

        protected Controller(int id, string name, ControllerType type)
        {
            _id = id;
            _name = name;
            _type = type;
        }

        public string name
        {
            get { return _name; }
        }

        public ControllerType type
        {
            get { return _type; }
        }

        public ControllerIdentifier identifier
        {
            // Sets only controllerId; Rewired's identifier also carries the controller type.
            get { return new ControllerIdentifier { controllerId = _id }; }
        }
    }
}
