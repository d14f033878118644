/*
 * Starts an asynchronous load of the scene named in Ego_crushSingleton.Instance.levelname and
 * copies that load's progress into a progress bar each frame until it reports done.
 */
using UnityEngine;

public class UILoadingScene : MonoBehaviour
{
	public  tk2dUIProgressBar   progressBar;
	public  float  progressValue;
	private AsyncOperation Asyn;
	private string LaodScene;

	void Start ()
	{
	
		LaodScene = Ego_crushSingleton.Instance.levelname;
		StartProgressBar();
		
		
	}
		
	void Update () 
	{
		if(Asyn != null && !Asyn.isDone)
		{
			progressValue = Asyn.progress;
			progressBar.Value = progressValue;
		}
	}
	private void StartProgressBar()
	{
		Asyn = Application.LoadLevelAsync (LaodScene);
		progressValue = Asyn.progress;
	}
	

}
