/*
 * Plays a randomly chosen character clip whenever the last one ends, and plays the chair clip with
 * the same index alongside it so both stay in step.
 */
using UnityEngine;

public class UICharacterAnimation : MonoBehaviour {
	
	public AnimationClip[] animationClips;
	
	
	public AnimationClip[] chairAnimationClips;
	
	Animation anim;
	
	public Animation chairAnim;
	
	bool isAnimating = false;
	
	int previousRand=0;
	
	void Start()
	{
		// Get the animation comp from the attachecd game object
		anim = GetComponent<Animation>();
		
		for(int i = 0;i < animationClips.Length;i++)
		{
			anim.AddClip(animationClips[i],"random"+i);
		}
		
	}
	
	void Update()
	{
		if(!anim.isPlaying)
		{
			int rand = Random.Range(0, animationClips.Length);	
			
			// A repeated pick is redrawn only once, so repeats become rarer but can still happen.
			if(previousRand == rand)
			{
				rand = Random.Range(0, animationClips.Length);	
				previousRand = rand;
			}
			
			anim.Play("random" + rand);
			anim.CrossFade("random" + rand, 0.3f );
			
			
			// Assign the same animation to the chair
			chairAnim.Play(chairAnimationClips[rand].name);
			
			previousRand = rand;
		}
		
		
		
	}

}
