/*
 * Starts and stops an effect either through this object's particleSystem or by switching emit on
 * each assigned legacy ParticleEmitter.
 */
using UnityEngine;

public class ParticleController : MonoBehaviour
{
	private ParticleSystem _particleSystem;
	public ParticleEmitter[] emitters;
	
	// Use this for initialization
	void Start ()
	{
		// The particleSystem component is used only when emitters is null or empty; otherwise
		// _particleSystem stays null and the play and stop methods take the emitter path.
		if (emitters != null)
		{
			if (emitters.Length == 0)
			{
				_particleSystem = particleSystem;			
			}
		}
		else
		{
			_particleSystem = particleSystem;			
		}
	}
	
	public void playParticleEffect()
	{
		if (_particleSystem != null)
		{
			_particleSystem.Play();
		}
		else
		{
			for (int i = 0; i < emitters.Length; ++i)
				emitters[i].emit = true;
		}
	}
	public void stopParticleEffect()
	{
		if (_particleSystem != null)
		{

			_particleSystem.Stop();
		}
		else
		{
			for (int i = 0; i < emitters.Length; ++i)
				emitters[i].emit = false;
		}
	}
}
