// Stand-in game: writes the stand-in game's memory image from a description.
//   mono ImageBuilder.exe DESCRIPTION IMAGE
namespace StandInGame
{
    internal static class ImageBuilder
    {
        private static void Main(string[] args) => GameDescription.Read(args[0]).SaveRecords(args[1]);
    }
}
