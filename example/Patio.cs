using static Example.B;
namespace Example { static partial class Scenes { public static void Patio() { } public static void Juego() { } public static void Salida() { } } }
