/*
 * Spawns one random passenger model as a child of this object, waving beside it, and lets other
 * code seat it or switch its animation. The spawn happens 0.2 s after Start, so
 * SetAnimationStartPosition and SetAnimation need people to be set by then; if getRandomPrefab
 * gives nothing, people stays unset.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TaxiPassenger : MonoBehaviour
{
    public GameObject people;
    // Start is called before the first frame update
    void Start()
    {
        StartCoroutine(Init());
    }
    IEnumerator Init()
    {
        yield return new WaitForSeconds(0.2f);
        CreatePassenger(1);
    }
    private void CreatePassenger(int id)
    {
        GameObject prefab = PeoplesResource.getRandomPrefab();
        if (prefab)
        {
            people = Instantiate(prefab);
            people.transform.parent = this.transform;
            // For id 1 the z offset is 2 - 2 * 1 = 0, so the passenger stands at local (4.5, 0,
            // 0).
            people.transform.localPosition = new Vector3(4.5f, 0, 2 - (2 * id));
            people.transform.localEulerAngles = new Vector3(0, 180, 0);
            people.transform.localScale = new Vector3(1.28f,1.28f,1.28f);
            people.SetActive(true);
            people.GetComponent<Animator>().Play("wave");
        }       
    }
    public void SetAnimationStartPosition()
    {
        people.transform.localPosition = new Vector3(4f, 0, -1.5f);
        people.transform.localEulerAngles = new Vector3(0, 270, 0);
        people.transform.localScale = new Vector3(1.28f, 1.28f, 1.28f);
        people.GetComponent<Animator>().Play("carSitLow");

    }
    public void SetAnimation(string animation)
    {
        people.GetComponent<Animator>().Play(animation);
    }
    // Update is called once per frame
    void Update()
    {

    }
}
