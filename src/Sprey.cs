/*
 * Plays a spray and fades the stench image. After a 0.4 s delay the particle starts and the image
 * fades toward transparent. Once alpha falls below 0.1, StopSpray plays the up and Close
 * animations, hides both objects, calls MainManager.ReturnSpray and adds one point.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.UI;

public class Sprey : MonoBehaviour
{

    public ParticleSystem SpreyParticle;
    public Image StenchImage;
    private Animator anim;
    private bool isWorkSprey;
    void Start()
    {
        anim = GetComponent<Animator>();
        StartCoroutine(StartSpray());
    }

    void Update()
    {
        if (isWorkSprey)
        {
            // Eases alpha toward 0 by a fraction 0.7·deltaTime per frame.
            StenchImage.color = Color.Lerp(StenchImage.color, new Color(1, 1, 1, 0), Time.deltaTime * 0.7f);
            if (StenchImage.color.a < 0.1f)
            {
                StartCoroutine(StopSpray());
                // Cleared in the same frame, so StopSpray starts only once.
                isWorkSprey = false;
            }
        }

    }
    IEnumerator StartSpray()
    {
        yield return new WaitForSeconds(0.4f);
        SpreyParticle.Play();
        isWorkSprey = true;

    }
    IEnumerator StopSpray()
    {
        anim.Play("up");
        SpreyParticle.Stop();
        yield return new WaitForSeconds(0.5f);
        anim.Play("Close");
        yield return new WaitForSeconds(0.2f);
        StenchImage.gameObject.SetActive(false);
        gameObject.SetActive(false);
        FindObjectOfType<MainManager>().ReturnSpray();
        MainManager.ScoreGame += 1;
        print(MainManager.ScoreGame);
    }


}
