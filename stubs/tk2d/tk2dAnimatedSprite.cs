// Stand-in for 2D Toolkit (tk2d): the animated sprite. A clip plays for clipTime seconds of game time.
using UnityEngine;

public class tk2dAnimatedSprite : MonoBehaviour
{
	const float clipTime = 0.5f;
	float end = float.NegativeInfinity;

	public void Play(string clip) { end = Time.time + clipTime; }
	public bool isPlaying() { return Time.time < end; }
}
