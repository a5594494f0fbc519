/*
 * Handles an NPC character's reactions to being jostled and to a shared boo. Start must run before
 * Jostle, because it looks up the NPCAI that Jostle notifies. Boo is static and plays a sound from
 * the SoundHolder that some NPC's Start stored in the shared field.
 */
using UnityEngine;


public class NPC : Character {
	
	protected static SoundHolder npcSoundHolder;
	
	protected float lastSpeechTime;
	
	protected NPCAI npcAI;
	
	public static bool booTitle;

    protected static float lastBooTime = 0;

   
    public override void Jostle (float xI, float yI)
	{
		base.Jostle (xI, yI);

		npcAI.HasBeenJostled();
	
		if (Time.time - lastSpeechTime > 3)
		{
			Debug.Log (" JOSTLED!");
			// Pushing lastSpeechTime ahead by up to one random second makes the gap between
			// bubbles 3 to 4 seconds.
			lastSpeechTime = Time.time + Random.value;
			CreateSpeechBubble();
			InfoCarrier.AddJostle();
		}
	}

	    protected void CreateSpeechBubble()
    {
         Debug.Log (" EXclima!");
        EffectsController.CreateSpeechBubble(this);
    }
	 protected override void Start()
    {
        base.Start();
        npcAI = GetComponent<NPCAI>();

        if (soundHolder != null)
        {
            npcSoundHolder = soundHolder;
        }
    }
	
	public static void Boo()
	{
		Debug.Log ("Boo !");
		// lastBooTime is updated even when the sound is skipped, so boos that keep arriving less
		// than 0.5 seconds apart stay silent.
		if (Time.time - lastBooTime >0.5f)
		{
			Sound.GetInstance().PlaySoundEffectAt( npcSoundHolder.effortSounds, 0.6f, Vector3.zero );
			Sound.GetInstance().Dimmusic(3);
			// The title appears only on the first boo that plays, until booTitle is cleared.
			if (!booTitle)
			{
				booTitle = true;
				TitleController.ShowTitle(TitleName.BackOfTheLine);
			}
		}
		
		lastBooTime = Time.time;
	}
}
