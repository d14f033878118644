/*
 * Polls the shared game manager each frame and, on the first reported hero win, spawns
 * winParticle1 and starts a loop spawning winParticle2 every 0.25 seconds until stopParticles is
 * set.
 */
using UnityEngine;
using System.Collections;

public class MessageTxt : MonoBehaviour
{
	public GameObject MessageText;
	public GameObject CashText;
	public GameObject winParticle1;
	public GameObject winParticle2;
	public GameObject Go;
	SingletonClass gameManager = SingletonClass.GetInstance();
	GameObject particel2;

	/// <summary>
	/// Keeps the win effects from restarting on later frames while isHeroWon stays true.
	/// </summary>
	bool isParticlesInstantiated = false;

	void Update()
	{
		if (gameManager.isHeroWon && !isParticlesInstantiated)
		{
			isParticlesInstantiated = true;
			gameManager.stopParticles = false;
			playPartcles();
			var particel1 = Instantiate(winParticle1) as GameObject;
		}
	}

	void playPartcles()
	{
		if (!gameManager.stopParticles)
		{
			StartCoroutine("fireWorks",0.25f);
		}
	}

	IEnumerator fireWorks(float delay)
	{
		var tempPos = new Vector3(Random.Range(-7f, 8), 7.5f, 205);
		particel2 = Instantiate(winParticle2,Vector3.zero,Quaternion.identity) as GameObject;
		particel2.transform.position = tempPos;
		yield return new WaitForSeconds(delay);
		// Re-checks stopParticles through playPartcles, which ends the loop.
		playPartcles();
	}
}
