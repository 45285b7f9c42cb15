using static Example.B;
namespace Example { static partial class Scenes { public static void Salida() { } } }
