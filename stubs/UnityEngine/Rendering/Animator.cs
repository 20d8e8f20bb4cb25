// Stand-in for UnityEngine.Animator (Unity engine): keeps parameter values (reads return what was set;
// `parameters` lists every parameter set so far) and, per layer, the state that Play named. There is no state
// graph: a requested state is entered at the animator's next update (after Update, each frame, while the
// animator is active and enabled). State times are not kept, and no StateMachineBehaviour is attached.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
    public class Animator : Behaviour
    {
        private const float StateLength = 1f;
        private const string BaseLayerName = "Base Layer";

        private sealed class Parameter
        {
            public string Name;
            public AnimatorControllerParameterType Type;
            public bool Bool;
            public float Float;
        }

        private sealed class LayerState
        {
            public int ShortHash;
            public int FullHash;
            public bool HasState;
            public bool Pending;
            public int PendingShortHash;
            public int PendingFullHash;
            public float Weight;
        }

        private static readonly HashSet<Animator> s_Playing = new HashSet<Animator>();
        private static readonly uint[] s_CrcTable = BuildCrcTable();

        [NonSerialized]
        private readonly List<Parameter> m_Parameters = new List<Parameter>();
        [NonSerialized]
        private readonly Dictionary<int, LayerState> m_Layers = new Dictionary<int, LayerState>();

        static Animator()
        {
            Engine.AfterUpdate += UpdateAll;
        }

        /// <summary>
        /// Unity takes the layer count from the controller; here it is one more than the highest
        /// layer index any call has touched (at least 1), so GetLayerWeight(3) on a fresh animator
        /// makes it 4.
        /// </summary>
        public int layerCount
        {
            get
            {
                int count = 1;
                foreach (int layer in m_Layers.Keys)
                {
                    count = Math.Max(count, layer + 1);
                }
                return count;
            }
        }

        #region parameters

        public AnimatorControllerParameter[] parameters
        {
            get
            {
                var result = new AnimatorControllerParameter[m_Parameters.Count];
                for (int i = 0; i < result.Length; i++)
                {
                    result[i] = ToControllerParameter(m_Parameters[i]);
                }
                return result;
            }
        }

        private static AnimatorControllerParameter ToControllerParameter(Parameter parameter)
        {
            return new AnimatorControllerParameter { name = parameter.Name, type = parameter.Type };
        }

        private Parameter Find(int id)
        {
            foreach (Parameter parameter in m_Parameters)
            {
                if (StringToHash(parameter.Name) == id)
                {
                    return parameter;
                }
            }
            return null;
        }

        private Parameter Find(string name)
        {
            foreach (Parameter parameter in m_Parameters)
            {
                if (parameter.Name == name)
                {
                    return parameter;
                }
            }
            return null;
        }

        /// <summary>
        /// An unknown name is added, and a name set as another type takes the new type; Unity logs
        /// a warning in both cases instead.
        /// </summary>
        private Parameter Ensure(string name, AnimatorControllerParameterType type)
        {
            Parameter parameter = Find(name);
            if (parameter == null)
            {
                parameter = new Parameter { Name = name };
                m_Parameters.Add(parameter);
            }
            parameter.Type = type;
            return parameter;
        }

        // A value set through a hash names the parameter by its hash until a name is known.
        private Parameter Ensure(int id, AnimatorControllerParameterType type)
        {
            Parameter parameter = Find(id);
            if (parameter == null)
            {
                parameter = new Parameter { Name = HashName(id) };
                m_Parameters.Add(parameter);
            }
            parameter.Type = type;
            return parameter;
        }

        private static readonly Dictionary<int, string> s_KnownNames = new Dictionary<int, string>();

        private static string HashName(int id)
        {
            string name;
            return s_KnownNames.TryGetValue(id, out name) ? name : id.ToString();
        }

        public void SetBool(string name, bool value)
        {
            Ensure(name, AnimatorControllerParameterType.Bool).Bool = value;
        }

        public void SetBool(int id, bool value)
        {
            Ensure(id, AnimatorControllerParameterType.Bool).Bool = value;
        }

        public bool GetBool(string name)
        {
            Parameter parameter = Find(name);
            return parameter != null && parameter.Bool;
        }

        public void SetFloat(string name, float value)
        {
            Ensure(name, AnimatorControllerParameterType.Float).Float = value;
        }

        public void SetFloat(int id, float value)
        {
            Ensure(id, AnimatorControllerParameterType.Float).Float = value;
        }

        public float GetFloat(string name)
        {
            Parameter parameter = Find(name);
            return parameter != null ? parameter.Float : 0f;
        }

        // A trigger stays set until reset (no transition here consumes it).
        public void SetTrigger(string name)
        {
            Ensure(name, AnimatorControllerParameterType.Trigger).Bool = true;
        }

        public void SetTrigger(int id)
        {
            Ensure(id, AnimatorControllerParameterType.Trigger).Bool = true;
        }

        public void ResetTrigger(string name)
        {
            Ensure(name, AnimatorControllerParameterType.Trigger).Bool = false;
        }

        public void ResetTrigger(int id)
        {
            Ensure(id, AnimatorControllerParameterType.Trigger).Bool = false;
        }

        #endregion

        #region states

        private LayerState Layer(int layer)
        {
            // A negative layer means the base layer here; in Unity, -1 in Play means the first
            // layer that holds the state.
            if (layer < 0)
            {
                layer = 0;
            }
            LayerState state;
            if (!m_Layers.TryGetValue(layer, out state))
            {
                state = new LayerState { Weight = layer == 0 ? 1f : 0f };
                m_Layers[layer] = state;
            }
            return state;
        }

        private void Request(int shortHash, int fullHash, int layer, float normalizedTime)
        {
            LayerState state = Layer(layer);
            bool samePlaying = state.HasState && !state.Pending && state.ShortHash == shortHash;
            // A given normalizedTime only makes the state restart; its value is not kept, where
            // Unity starts the state at that time.
            if (float.IsNegativeInfinity(normalizedTime))
            {
                // Without a time, a state that already plays keeps playing where it is.
                if (samePlaying)
                {
                    return;
                }
            }
            state.Pending = true;
            state.PendingShortHash = shortHash;
            state.PendingFullHash = fullHash;
            s_Playing.Add(this);
        }

        private void Request(string stateName, int layer, float normalizedTime)
        {
            // "Layer.State" is a full path; a bare name lives on the base layer.
            string shortName = stateName;
            string fullPath = BaseLayerName + "." + stateName;
            int dot = stateName.LastIndexOf('.');
            if (dot >= 0)
            {
                shortName = stateName.Substring(dot + 1);
                fullPath = stateName;
            }
            Request(StringToHash(shortName), StringToHash(fullPath), layer, normalizedTime);
        }

        /// <summary>
        /// Any name is accepted and its hashes stored; Unity logs a message and changes nothing
        /// when the controller has no such state.
        /// </summary>
        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Request(stateName, layer, normalizedTime);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            LayerState state;
            if (!m_Layers.TryGetValue(layerIndex, out state) || !state.HasState)
            {
                return new AnimatorStateInfo();
            }
            // The length is always StateLength (1) here, where Unity reports the clip's length.
            return new AnimatorStateInfo(state.FullHash, state.ShortHash, StateLength);
        }

        public float GetLayerWeight(int layerIndex)
        {
            return Layer(layerIndex).Weight;
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            Layer(layerIndex).Weight = weight;
        }

        #endregion

        #region state machine behaviours

        // Stand-in only: attaches a behaviour to every state.

        #endregion

        #region update

        private static void UpdateAll()
        {
            foreach (Animator animator in new List<Animator>(s_Playing))
            {
                if (animator == null)
                {
                    s_Playing.Remove(animator);
                    continue;
                }
                if (animator.isActiveAndEnabled)
                {
                    animator.Advance(Time.deltaTime);
                }
            }
        }

        // Evaluates the animator for deltaTime seconds, as Unity's manual update does.
        public void Update(float deltaTime)
        {
            Advance(deltaTime);
        }

        private void Advance(float deltaTime)
        {
            var layers = new List<int>(m_Layers.Keys);
            layers.Sort();
            foreach (int layer in layers)
            {
                LayerState state = m_Layers[layer];
                if (state.Pending)
                {
                    state.Pending = false;
                    state.HasState = true;
                    state.ShortHash = state.PendingShortHash;
                    state.FullHash = state.PendingFullHash;
                }
            }
        }

        #endregion

        #region hashes

        // CRC-32 of the UTF-8 name.
        public static int StringToHash(string name)
        {
            if (name == null)
            {
                return 0;
            }
            uint crc = 0xFFFFFFFFu;
            foreach (byte b in System.Text.Encoding.UTF8.GetBytes(name))
            {
                crc = s_CrcTable[(crc ^ b) & 0xFF] ^ (crc >> 8);
            }
            int hash = unchecked((int)(crc ^ 0xFFFFFFFFu));
            lock (s_KnownNames)
            {
                s_KnownNames[hash] = name;
            }
            return hash;
        }

        private static uint[] BuildCrcTable()
        {
            var table = new uint[256];
            for (uint n = 0; n < 256; n++)
            {
                uint c = n;
                for (int k = 0; k < 8; k++)
                {
                    c = (c & 1) != 0 ? 0xEDB88320u ^ (c >> 1) : c >> 1;
                }
                table[n] = c;
            }
            return table;
        }

        #endregion
    }
}
