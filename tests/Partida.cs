// A game started as the player starts it, in a data folder of its own, with everything it prints kept.
using System;
using System.Linq;
using System.IO;
using Example;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace Tests
{
    public sealed class Partida : IDisposable
    {
        readonly StringWriter salida = new StringWriter();
        public readonly string Datos;

        public Partida(string datos = null)
        {
            Datos = datos ?? Path.Combine(Path.GetTempPath(), "partida-" + Guid.NewGuid().ToString("N"));
            Application.persistentDataPath = Datos;
            VariablesGlobales.removeAdsBought = false;
            VariablesGlobales.language = null;
            VariablesGlobales.blood = false;
            UnityEngine.Random.InitState(7);
            Host.Start();
            Engine.Out = salida;
        }

        int leido;
        /// <summary>Types the commands; returns what was printed since the last call.</summary>
        public string Jugar(params string[] comandos)
        {
            foreach (var c in comandos) Host.Do(c);
            string s = salida.ToString().Substring(leido);
            leido += s.Length;
            return s;
        }

        public string Todo => salida.ToString();

        public void Dispose() => Engine.Out = Console.Out;
    }
}

namespace Tests
{
    public static class EnLaCasa
    {
        /// <summary>From the menu into the house on the given mode, until control is given.</summary>
        public static string AlJuego(this Partida p, int modo = 0, bool extras = false)
        {
            var s = p.Jugar("wait 1", "tap BotonCarpeta", "pick Dificultad " + modo);
            if (extras && modo != 4) s += p.Jugar("tap BloqueosAdicionales");
            return s + p.Jugar("tap Jugar", "wait 0.4", "tap Saltar", "wait 1.1", "wait 7");
        }
        public static UnityEngine.Transform Cuerpo => UnityEngine.GameObject.Find("Jugador").transform;
        /// <summary>Walks sideways with the joystick to x (the stations stand at 1.5 per index).</summary>
        public static string Ir(this Partida p, float x)
        {
            float dx = x - Cuerpo.position.x;
            if (System.Math.Abs(dx) < 0.03f) return "";
            return p.Jugar("drag Joystick " + (dx > 0 ? 65 : -65) + " 0", "wait " + (System.Math.Abs(dx) / (PlayerMovement.instance.standup ? 3.2f : 2f)).ToString(System.Globalization.CultureInfo.InvariantCulture), "release Joystick", "wait 0.1");
        }
        public static string Estacion(this Partida p, int i) => p.Ir(1.5f * i);
        /// <summary>Breaks the painting, takes the shotgun and loads it with the cartridge.</summary>
        public static void EscopetaCargada(this Partida p)
        {
            p.Estacion(16); p.Jugar("wait 0.1", "tap Accion", "wait 0.1", "tap Accion");
            p.Estacion(17); p.Jugar("wait 0.1", "tap Accion");
        }
        public static T Get<T>(string nombre) => UnityEngine.Object.FindObjectsOfType<UnityEngine.Transform>().First(t => t.name == nombre).GetComponent<T>();
    }
}
