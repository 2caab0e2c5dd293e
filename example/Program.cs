/*
 * Runs a server and a client NetworkFireworks in one process and prints what reaches the client.
 * Argument pairs set emission rate and speed on the server's Fireworks, each server Tick passes
 * them on, and the client's values are printed. Play and Stop then run, and a last Play is called
 * after both sides are destroyed.
 */
using Evvavo.Types.Fireworks_526ca583207d4f8e8d9c3a43e0fc4232;
using ParticleSystemLibrary;
using UnityEngine;

public static class Program
{
    public static void Main(string[] args)
    {
        NetworkFireworks server = Spawn(true);
        NetworkFireworks client = Spawn(false);
        Fireworks        effect = server.GetComponent<Fireworks>();
        Fireworks        copy   = client.GetComponent<Fireworks>();
        server.Clients.Add(client);
        copy.PlayCalled += () => Console.WriteLine("client: play");
        copy.StopCalled += () => Console.WriteLine("client: stop");

        // Reading the arguments in pairs from index 1 means an odd last argument is dropped, and
        // with no arguments the loop is skipped.
        for (int i = 1; i < args.Length; i += 2)
        {
            effect.EmissionRate = float.Parse(args[i - 1]);
            effect.Speed        = float.Parse(args[i]);
            server.Tick();
            Console.WriteLine($"client: emission rate {copy.EmissionRate}, speed {copy.Speed}");
        }

        effect.Play();
        effect.Stop();
        server.OnDestroy();
        client.OnDestroy();
        effect.Play();
    }

    private static NetworkFireworks Spawn(bool isServer)
    {
        NetworkFireworks fireworks = new NetworkFireworks { gameObject = new GameObject(), IsServer = isServer };
        fireworks.gameObject.Components.AddRange([new Fireworks(), fireworks]);
        fireworks.OnNetworkSpawn();
        return fireworks;
    }
}
