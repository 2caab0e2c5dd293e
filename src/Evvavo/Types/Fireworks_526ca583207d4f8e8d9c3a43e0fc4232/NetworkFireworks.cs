/*
 * Mirrors a Fireworks component's emission rate and speed, and its play and stop calls, from the
 * server to clients. On spawn the server seeds two network variables from its component and
 * subscribes to the component's play and stop events, which it forwards as client RPCs. Clients
 * instead listen for variable changes and copy each new value into their own component. In each
 * physics step the server re-sends any value that has drifted by more than 0.001. Every handler
 * uses the component reference fetched in OnNetworkSpawn.
 */
using ParticleSystemLibrary;
using Unity.Netcode;
using UnityEngine;

namespace Evvavo.Types.Fireworks_526ca583207d4f8e8d9c3a43e0fc4232
{
    public class NetworkFireworks : NetworkBehaviour
    {
        /// <summary>
        /// Only the server writes these values, and every client can read them.
        /// </summary>
        public NetworkVariable<float> EmissionRate = new NetworkVariable<float>(0.0f, NetworkVariableReadPermission.Everyone);
        public NetworkVariable<float> Speed        = new NetworkVariable<float>(0.0f, NetworkVariableReadPermission.Everyone);

        private Fireworks _targetBehaviour;

        public override void OnNetworkSpawn()
        {
            _targetBehaviour = GetComponent<Fireworks>();

            // The server's component is the source of values, so the variables are seeded from it
            // before clients read them.
            if (IsServer)
            {
                EmissionRate.Value = _targetBehaviour.EmissionRate;
                Speed.Value        = _targetBehaviour.Speed;
                
                _targetBehaviour.PlayCalled += OnPlayCalled;
                _targetBehaviour.StopCalled += OnStopCalled;
            }

            else
            {
                EmissionRate.OnValueChanged += OnEmissionRateChanged;
                Speed.OnValueChanged        += OnSpeedChanged;
            }
        }
        
        private void OnStopCalled()
        {
            StopClientRpc();
        }

        private void OnPlayCalled()
        {
            PlayClientRpc();            
        }

        [ClientRpc]
        private void PlayClientRpc()
        {
            // A host is both server and client and also receives this RPC, so it returns here and
            // only remote clients call Play on their copy.
            if (IsServer)
            {
                return;
            }

            _targetBehaviour.Play();
        }
        
        [ClientRpc]
        private void StopClientRpc()
        {
            if (IsServer)
            {
                return;
            }

            _targetBehaviour.Stop();
        }

        private void OnSpeedChanged(float previousValue, float newValue)
        {
            _targetBehaviour.Speed = newValue;
        }

        private void OnEmissionRateChanged(float oldValue, float newValue)
        {
            _targetBehaviour.EmissionRate = newValue;
        }

        private void FixedUpdate()
        {
            if (!IsServer)
            {
                return;
            }

            // The 0.001 tolerance skips tiny float differences: a change from 10.0 to 10.0005 is
            // not sent, but a change from 10.0 to 10.002 is.
            if (Mathf.Abs(EmissionRate.Value - _targetBehaviour.EmissionRate) > 0.001f)
            {
                EmissionRate.Value = _targetBehaviour.EmissionRate;
            }

            if (Mathf.Abs(Speed.Value - _targetBehaviour.Speed) > 0.001f)
            {
                Speed.Value = _targetBehaviour.Speed;
            }
        }

        public override void OnDestroy()
        {
            // Unsubscribes on the same server or client branch that OnNetworkSpawn subscribed on.
            if (IsServer)
            {
                _targetBehaviour.PlayCalled -= OnPlayCalled;
                _targetBehaviour.StopCalled -= OnStopCalled;
            }

            else
            {
                EmissionRate.OnValueChanged -= OnEmissionRateChanged;
                Speed.OnValueChanged        -= OnSpeedChanged;
            }            
        }
    }
}
