// Plain stand-in for the console SDK's music player (Sce.PlayStation.Core.Audio): it keeps its
// state and plays no sound.
using System;

namespace Sce.PlayStation.Core.Audio
{
    public enum BgmStatus { Stopped, Playing, Paused }

    public class Bgm
    {
        public string FileName { get; }
        public Bgm(string fileName) { FileName = fileName; }
        public BgmPlayer CreatePlayer() { return new BgmPlayer(this); }
    }

    public class BgmPlayer : IDisposable
    {
        public Bgm Bgm { get; }
        public BgmStatus Status { get; private set; } = BgmStatus.Stopped;
        public bool Loop { get; set; }
        public float Volume { get; set; } = 1f;
        internal BgmPlayer(Bgm bgm) { Bgm = bgm; }
        public void Play() { Status = BgmStatus.Playing; }
        public void Stop() { Status = BgmStatus.Stopped; }
        public void Dispose() { Status = BgmStatus.Stopped; }
    }
}
