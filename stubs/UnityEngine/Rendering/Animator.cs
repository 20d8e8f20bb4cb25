// Stand-in for UnityEngine.Animator (Unity engine): keeps parameter values (reads return what was set;
// `parameters` lists every parameter set so far) and, per layer, the state that Play/CrossFade named. There is no
// state graph: a requested state is entered at the animator's next update (after Update, each frame, while the
// animator is active and enabled), raising OnStateExit/OnStateEnter on its StateMachineBehaviours, and its
// normalizedTime then grows by deltaTime * speed over a 1 second length. Stand-in only:
// AddStateMachineBehaviour<T>() attaches a behaviour to every state (Unity does this through the controller asset).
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
            public int Int;
        }

        private sealed class LayerState
        {
            public int ShortHash;
            public int FullHash;
            public float NormalizedTime;
            public bool HasState;
            public bool Pending;
            public int PendingShortHash;
            public int PendingFullHash;
            public float PendingNormalizedTime;
            public float Weight;
        }

        private static readonly HashSet<Animator> s_Playing = new HashSet<Animator>();
        private static readonly uint[] s_CrcTable = BuildCrcTable();

        [NonSerialized]
        private readonly List<Parameter> m_Parameters = new List<Parameter>();
        [NonSerialized]
        private readonly Dictionary<int, LayerState> m_Layers = new Dictionary<int, LayerState>();
        private readonly List<StateMachineBehaviour> m_Behaviours = new List<StateMachineBehaviour>();

        [SerializeField]
        private RuntimeAnimatorController m_Controller;
        [SerializeField]
        private float m_Speed = 1f;
        [SerializeField]
        private bool m_ApplyRootMotion;

        static Animator()
        {
            Engine.AfterUpdate += UpdateAll;
        }

        public RuntimeAnimatorController runtimeAnimatorController
        {
            get { return m_Controller; }
            set { m_Controller = value; }
        }

        public float speed
        {
            get { return m_Speed; }
            set { m_Speed = value; }
        }

        public bool applyRootMotion
        {
            get { return m_ApplyRootMotion; }
            set { m_ApplyRootMotion = value; }
        }

        public bool fireEvents { get; set; } = true;
        public bool keepAnimatorStateOnDisable { get; set; }

        public bool isInitialized
        {
            get { return isActiveAndEnabled; }
        }

        public bool hasBoundPlayables
        {
            get { return false; }
        }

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

        // --- [ parameters ] ---

        public int parameterCount
        {
            get { return m_Parameters.Count; }
        }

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

        public AnimatorControllerParameter GetParameter(int index)
        {
            return ToControllerParameter(m_Parameters[index]);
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

        public bool GetBool(int id)
        {
            Parameter parameter = Find(id);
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

        public float GetFloat(int id)
        {
            Parameter parameter = Find(id);
            return parameter != null ? parameter.Float : 0f;
        }

        public void SetInteger(string name, int value)
        {
            Ensure(name, AnimatorControllerParameterType.Int).Int = value;
        }

        public void SetInteger(int id, int value)
        {
            Ensure(id, AnimatorControllerParameterType.Int).Int = value;
        }

        public int GetInteger(string name)
        {
            Parameter parameter = Find(name);
            return parameter != null ? parameter.Int : 0;
        }

        public int GetInteger(int id)
        {
            Parameter parameter = Find(id);
            return parameter != null ? parameter.Int : 0;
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

        public bool IsParameterControlledByCurve(string name)
        {
            return false;
        }

        public bool IsParameterControlledByCurve(int id)
        {
            return false;
        }

        // --- [ states ] ---

        private LayerState Layer(int layer)
        {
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
            if (float.IsNegativeInfinity(normalizedTime))
            {
                // Without a time, a state that already plays keeps playing where it is.
                if (samePlaying)
                {
                    return;
                }
                normalizedTime = 0f;
            }
            state.Pending = true;
            state.PendingShortHash = shortHash;
            state.PendingFullHash = fullHash;
            state.PendingNormalizedTime = normalizedTime;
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

        public void Play(string stateName, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Request(stateName, layer, normalizedTime);
        }

        public void Play(int stateNameHash, int layer = -1, float normalizedTime = float.NegativeInfinity)
        {
            Request(stateNameHash, stateNameHash, layer, normalizedTime);
        }

        public void PlayInFixedTime(string stateName, int layer = -1, float fixedTime = float.NegativeInfinity)
        {
            Request(stateName, layer, fixedTime / StateLength);
        }

        public void PlayInFixedTime(int stateNameHash, int layer = -1, float fixedTime = float.NegativeInfinity)
        {
            Request(stateNameHash, stateNameHash, layer, fixedTime / StateLength);
        }

        // Cross-fades are taken as a switch at the next update (no blended transition).
        public void CrossFade(string stateName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity, float normalizedTransitionTime = 0f)
        {
            Request(stateName, layer, normalizedTimeOffset);
        }

        public void CrossFade(int stateHashName, float normalizedTransitionDuration, int layer = -1, float normalizedTimeOffset = float.NegativeInfinity, float normalizedTransitionTime = 0f)
        {
            Request(stateHashName, stateHashName, layer, normalizedTimeOffset);
        }

        public void CrossFadeInFixedTime(string stateName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f, float normalizedTransitionTime = 0f)
        {
            Request(stateName, layer, fixedTimeOffset / StateLength);
        }

        public void CrossFadeInFixedTime(int stateHashName, float fixedTransitionDuration, int layer = -1, float fixedTimeOffset = 0f, float normalizedTransitionTime = 0f)
        {
            Request(stateHashName, stateHashName, layer, fixedTimeOffset / StateLength);
        }

        public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layerIndex)
        {
            LayerState state;
            if (!m_Layers.TryGetValue(layerIndex, out state) || !state.HasState)
            {
                return new AnimatorStateInfo();
            }
            return new AnimatorStateInfo(state.FullHash, state.ShortHash, state.NormalizedTime, StateLength, 1f, 1f, false);
        }

        public AnimatorStateInfo GetNextAnimatorStateInfo(int layerIndex)
        {
            return new AnimatorStateInfo();
        }

        public bool IsInTransition(int layerIndex)
        {
            return false;
        }

        public bool HasState(int layerIndex, int stateID)
        {
            LayerState state;
            return m_Layers.TryGetValue(layerIndex, out state) && state.HasState && (state.ShortHash == stateID || state.FullHash == stateID);
        }

        public float GetLayerWeight(int layerIndex)
        {
            return Layer(layerIndex).Weight;
        }

        public void SetLayerWeight(int layerIndex, float weight)
        {
            Layer(layerIndex).Weight = weight;
        }

        public string GetLayerName(int layerIndex)
        {
            return layerIndex == 0 ? BaseLayerName : "Layer " + layerIndex;
        }

        public int GetLayerIndex(string layerName)
        {
            if (layerName == BaseLayerName)
            {
                return 0;
            }
            int index;
            if (layerName != null && layerName.StartsWith("Layer ") && int.TryParse(layerName.Substring(6), out index))
            {
                return index;
            }
            return -1;
        }

        // Back to no state and default parameter values.
        public void Rebind()
        {
            m_Layers.Clear();
            foreach (Parameter parameter in m_Parameters)
            {
                parameter.Bool = false;
                parameter.Float = 0f;
                parameter.Int = 0;
            }
        }

        // --- [ state machine behaviours ] ---

        // Stand-in only: attaches a behaviour to every state.
        public T AddStateMachineBehaviour<T>() where T : StateMachineBehaviour
        {
            T behaviour = ScriptableObject.CreateInstance<T>();
            m_Behaviours.Add(behaviour);
            return behaviour;
        }

        public T GetBehaviour<T>() where T : StateMachineBehaviour
        {
            foreach (StateMachineBehaviour behaviour in m_Behaviours)
            {
                if (behaviour is T match)
                {
                    return match;
                }
            }
            return null;
        }

        public T[] GetBehaviours<T>() where T : StateMachineBehaviour
        {
            var found = new List<T>();
            foreach (StateMachineBehaviour behaviour in m_Behaviours)
            {
                if (behaviour is T match)
                {
                    found.Add(match);
                }
            }
            return found.ToArray();
        }

        // --- [ update ] ---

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
                    if (state.HasState)
                    {
                        AnimatorStateInfo leaving = GetCurrentAnimatorStateInfo(layer);
                        foreach (StateMachineBehaviour behaviour in m_Behaviours.ToArray())
                        {
                            behaviour.OnStateExit(this, leaving, layer);
                        }
                    }
                    state.HasState = true;
                    state.ShortHash = state.PendingShortHash;
                    state.FullHash = state.PendingFullHash;
                    state.NormalizedTime = state.PendingNormalizedTime;
                    AnimatorStateInfo entering = GetCurrentAnimatorStateInfo(layer);
                    foreach (StateMachineBehaviour behaviour in m_Behaviours.ToArray())
                    {
                        behaviour.OnStateEnter(this, entering, layer);
                    }
                    continue;
                }
                if (state.HasState)
                {
                    state.NormalizedTime += deltaTime * m_Speed / StateLength;
                    AnimatorStateInfo info = GetCurrentAnimatorStateInfo(layer);
                    foreach (StateMachineBehaviour behaviour in m_Behaviours.ToArray())
                    {
                        behaviour.OnStateUpdate(this, info, layer);
                    }
                }
            }
        }

        // --- [ hashes ] ---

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
    }
}
