/*
 * Moves the player from raw input plus wind and lets it order nearby Cleaner workers to work.
 * Holding Fire1 shows a speech bubble, freezes movement until talkTime after the last held frame,
 * and calls GoToWork on each worker closer than 1.8 units.
 */
using UnityEngine;
using UnityEngine.UI;

[System.Serializable]
public class Player : MonoBehaviour
{
    public float speed;
    public float talkTime;
    /// <summary>
    /// Infinity means no bubble is showing and movement is allowed; any finite value is the time
    /// the bubble hides.
    /// </summary>
    public float textEndTime = float.PositiveInfinity;
    public GameObject speechBubbleParent;
    public Text speechBubbleText;
    public Animator animator;
    public SpriteRenderer sRenderer;
    public AudioClip[] walkingSounds;
    public AudioSource audioSource;
    public Cleaner[] workers;
    private int walkSoundIndex = 0;


    public void Update()
    {
        sRenderer.transform.rotation = RotationManager.rotation;

        if (textEndTime == float.PositiveInfinity)
        {
            Vector2 vec = new Vector2(Input.GetAxisRaw("Horizontal"), Input.GetAxisRaw("Vertical"));
            // Wind is added before the speed multiply, so it is scaled by speed too.
            vec += RotationManager.force;
            bool rightSide = vec.x > 0;
            if (sRenderer.flipX != rightSide && vec.magnitude >= 0.02f)
            {
                sRenderer.flipX = rightSide;
            }
            animator.SetTrigger(vec.magnitude >= 0.3f ? "Walk" : "Stand");
            Rigidbody2D body = GetComponent<Rigidbody2D>();
            body.MovePosition(body.position + vec * speed * Time.deltaTime);
        }

        // Hiding resets the timer to infinity, which re-enables movement next frame; with talkTime
        // 2, a press at time 10 keeps the player still until after 12.
        if (textEndTime < Time.time)
        {
            speechBubbleParent.SetActive(false);
            textEndTime = float.PositiveInfinity;
        }

        if (Input.GetButton("Fire1"))
        {
            speechBubbleParent.SetActive(true);
            speechBubbleText.text = "Go to work!";
            animator.SetTrigger("Stand");
            textEndTime = Time.time + talkTime;
            foreach (Cleaner c in workers)
            {
                float distance = (c.transform.position - transform.position).magnitude;
                if (distance < 1.8f)
                {
                    c.GoToWork();
                }
            }
        }
    }

    public void WalkSound()
    {
        audioSource.PlayOneShot(walkingSounds[walkSoundIndex], 0.15f);
        walkSoundIndex = (walkSoundIndex + 1) % walkingSounds.Length;
    }
}
