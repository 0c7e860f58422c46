// Stand-in for System.Media.SoundPlayer off Windows, where the sound device is not reached: it
// tells on standard output which file it plays.
namespace System.Media
{
    public class SoundPlayer
    {
        private readonly string SoundLocation;

        public SoundPlayer(string soundLocation) => SoundLocation = soundLocation;

        public void Play() => Console.WriteLine("playing " + SoundLocation);
    }
}
