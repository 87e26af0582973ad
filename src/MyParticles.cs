/*
 * Pools UI particles and releases them in bursts. Start creates one hidden CanvasParticles2 per
 * Transform under this object, placed at that point. StartParticles switches all of them to the
 * sprite for a chosen type, then activates them in batches across frames; each particle
 * deactivates itself when its fade ends, which frees it for later bursts.
 */
using UnityEngine;
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

public class MyParticles : MonoBehaviour {

    public enum particleEnum
    {
        coin,
        world,
        ship
    }

    [Serializable]
    class ParticleType
    {
        public MyParticles.particleEnum particleEnum;
        public Sprite particleSprite; 
    }

    [SerializeField]
    private GameObject particle;

    [SerializeField]
    private List<ParticleType> particleTypeList;
    
    private List<CanvasParticles2> particles;
    Transform[] particlesPoints;

    // Use this for initialization
    void Start ()
    {
        // GetComponentsInChildren includes this object's own Transform, so the pool also gets a
        // particle for this object itself.
        particlesPoints = transform.GetComponentsInChildren<Transform>();
        particles = new List<CanvasParticles2>();
        for (int i = 0; i < particlesPoints.Length; i++)
        {
             particles.Add((Instantiate(particle, Vector2.zero, Quaternion.identity) as GameObject).GetComponent<CanvasParticles2>());
            particles[i].GetComponent<RectTransform>().anchoredPosition = particlesPoints[i].GetComponent<RectTransform>().position;
            particles[i].transform.SetParent(transform);
            particles[i].SetStartPosition(particlesPoints[i].GetComponent<RectTransform>().position);
            particles[i].gameObject.SetActive(false);
        }
    }

    public void StartParticles(particleEnum particleEnum, int number)
    {
        // Every type passed must have an entry in particleTypeList; otherwise Find returns null
        // and reading its sprite throws.
        Sprite particleSprite =  particleTypeList.Find(x => x.particleEnum == particleEnum).particleSprite;
        foreach (CanvasParticles2 item in particles)
        {
            item.GetComponent<UnityEngine.UI.Image>().sprite = particleSprite;
        }
        StartCoroutine(Spawning(number));
    }

    IEnumerator Spawning(int number)
    {
        bool keepSpawning = true;
        int counter = 0;
        while (number > 0 && keepSpawning)
        {
            // Batches are 4 or 5, because int Random.Range excludes its maximum. number is checked
            // only between batches, so a request of 6 can activate 8 to 10 particles, capped by
            // the pool size.
            int batchSize = UnityEngine.Random.Range(4, 6);
            for (int i = 0; i < batchSize; i++)
            {
                // An index that is still active is retried rather than skipped, so spawning waits
                // there until that particle finishes.
                if (!particles[counter].gameObject.active)
                {
                    particles[counter].gameObject.SetActive(true);
                    counter++;
                    number--;
                }
                if (counter >= particles.Count)
                {
                    keepSpawning = false;
                    break;
                }
            }
            yield return null;
            yield return new WaitForSeconds(UnityEngine.Random.Range(0f, 0.1f));
        }
    }
}
