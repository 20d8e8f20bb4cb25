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

        public int id
        {
            get { return _id; }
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
            get { return new ControllerIdentifier(_type, _id); }
        }

        public bool isConnected
        {
            get { return true; }
        }

        public bool enabled { get; set; } = true;
    }
}
