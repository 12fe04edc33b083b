// Stand-in for the Unity engine: a video player that plays for length seconds of real time and
// then stops by itself; nothing is decoded or shown.
namespace UnityEngine.Video
{
	public class VideoPlayer : MonoBehaviour
	{
		public bool playOnAwake = true;
		public double length = 10;
		public double time;
		public bool isPlaying { get; private set; }

		void Awake() { if (playOnAwake) Play(); }
		void Update()
		{
			if (!isPlaying) return;
			time += Engine.unscaledDelta;
			if (time >= length) Stop();
		}
		public void Play() { isPlaying = true; }
		public void Pause() { isPlaying = false; }
		public void Stop() { isPlaying = false; time = 0; }
	}
}
