// Stands in for Unity, Netcode for GameObjects and ParticleSystemLibrary, server and clients in one process.
using System.Diagnostics;
using System.Reflection;

namespace UnityEngine
{
    public class GameObject
    {
        public List<MonoBehaviour> Components = new List<MonoBehaviour>();
    }

    public class MonoBehaviour
    {
        public GameObject gameObject;

        public T GetComponent<T>()
        {
            // With no matching component this throws, unlike Unity, which returns null.
            return gameObject.Components.OfType<T>().First();
        }
    }

    public static class Mathf
    {
        public static float Abs(float value)
        {
            return Math.Abs(value);
        }
    }
}

namespace Unity.Netcode
{
    public enum NetworkVariableReadPermission
    {
        Everyone
    }

    public class ClientRpcAttribute : Attribute
    {
    }

    public class NetworkVariable<T>
    {
        public Action<T, T> OnValueChanged;

        public NetworkVariable(T value, NetworkVariableReadPermission readPerm)
        {
            Value = value;
        }

        public T Value
        {
            get;
            set
            {
                T previous = field;
                field      = value;
                OnValueChanged?.Invoke(previous, value);
            }
        }
    }

    public class NetworkBehaviour : UnityEngine.MonoBehaviour
    {
        public List<NetworkBehaviour> Clients = new List<NetworkBehaviour>();

        public bool IsServer
        {
            get
            {
                // When the server reads IsServer from inside a method marked ClientRpc, this stub
                // runs that method on every client object by reflection. Netcode instead sends the
                // RPC to clients over the network.
                MethodBase caller = new StackFrame(1).GetMethod();

                if (field && caller.IsDefined(typeof(ClientRpcAttribute)))
                {
                    foreach (NetworkBehaviour client in Clients)
                    {
                        caller.Invoke(client, null);
                    }
                }

                return field;
            }
            set;
        }

        public virtual void OnNetworkSpawn()
        {
        }

        public virtual void OnDestroy()
        {
        }

        public void Tick()
        {
            GetType().GetMethod("FixedUpdate", BindingFlags.NonPublic | BindingFlags.Instance)?.Invoke(this, null);

            foreach (FieldInfo field in GetType().GetFields().Where(f => f.FieldType.Name == "NetworkVariable`1"))
            {
                foreach (NetworkBehaviour client in Clients)
                {
                    ((dynamic)field.GetValue(client)).Value = ((dynamic)field.GetValue(this)).Value;
                }
            }
        }
    }
}

namespace ParticleSystemLibrary
{
    public class Fireworks : UnityEngine.MonoBehaviour
    {
        public event Action PlayCalled;
        public event Action StopCalled;

        public float EmissionRate;
        public float Speed;

        public void Play()
        {
            PlayCalled?.Invoke();
        }

        public void Stop()
        {
            StopCalled?.Invoke();
        }
    }
}
