// A game started as the player starts it, in a data folder of its own, with everything it prints kept.
using System;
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

        /// <summary>Types the commands; returns what they printed.</summary>
        public string Jugar(params string[] comandos)
        {
            int desde = salida.GetStringBuilder().Length;
            foreach (var c in comandos) Host.Do(c);
            return salida.ToString().Substring(desde);
        }

        public string Todo => salida.ToString();

        public void Dispose() => Engine.Out = Console.Out;
    }
}
