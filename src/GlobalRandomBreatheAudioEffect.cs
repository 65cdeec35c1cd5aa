/*
 * Plays a breathing sound again and again at random intervals for as long as the effect runs.
 * OnStartEffect starts a single looping coroutine through the shared driver and ignores further
 * starts while that coroutine exists. OnClearEffect stops it and clears the handle, so the effect
 * can be started again later.
 */
using PrineBex;
using System.Collections;
using UnityEngine;

public class GlobalRandomBreatheAudioEffect : BaseGlobalEffect
{
	public GlobalRandomBreatheAudioEffect(int min, int max)
	{
		_min = min;
		_max = max;
	}

    protected override void OnStartEffect()
    {
		if (_coroutine != null)
		{
			return;
		}

		_coroutine = Visitor.Driver.StartOneCoroutine(RandomBreathe());
	}

	protected override void OnClearEffect()
	{
		if (_coroutine == null)
		{
			return;
		}

		Visitor.Driver.StopOneCoroutine(_coroutine);
		_coroutine = null;
	}

    private IEnumerator RandomBreathe()
    {
		while (true)
		{
			// Each wait picks a fresh random delay between the two bounds given to the
			// constructor, then plays the sound and loops forever until it is stopped.
			yield return new WaitForSeconds(EgoTool.RandomRange(_min, _max));

			Visitor.Audio.Sound.Play("GameEffect_breathe");
		}
    }

	int _min;
	int _max;
	Coroutine _coroutine;
}
