/*
 * When enabled, shows each plate waiting in LicensePlatesManager.NewLicensePlates, one at a time.
 * For each plate it copies this object's mesh, puts the plate's texture on the copy and flips the
 * copy into view, flipping the previous copy away first. InCorutine keeps a second pass from
 * starting while one is running.
 */
using UnityEngine;
using System.Collections;
using Stuff;
using System.Collections.Generic;

public class NewLicensePlatesArray : SingletonBehaviour<NewLicensePlatesArray> {

    GameObject NewLicensePlate;
    
    Quaternion GoalRotationOnHide = Quaternion.Euler(new Vector3(0, 180, 0));
    Quaternion GoalRotationOnShow = Quaternion.Euler(new Vector3(90, 180, 0));

    bool InCorutine;

    IEnumerator ShowAllCollectedPlates()
    {
        InCorutine = true;

        if (NewLicensePlate != null)
            Destroy(NewLicensePlate);

        // Each step takes the first plate and removes it, so the loop ends when the list is empty.
        // An empty list on enable shows nothing.
        while (LicensePlatesManager.NewLicensePlates.Count > 0)
        {
            Debug.LogWarning("DEQUEUEEEEE" + LicensePlatesManager.NewLicensePlates.Count);
            LicensePlateEntity currentPlate = LicensePlatesManager.NewLicensePlates[0];

            if (NewLicensePlate != null)
            {
                // The previous copy turns away, then is destroyed after one second. At speed 2,
                // Hide finishes in about half a second.
                StartCoroutine(Hide());
                yield return new WaitForSeconds(1f);
                Destroy(NewLicensePlate);
            }

            LicensePlatesManager.NewLicensePlates.Remove(currentPlate);

            // A new copy is made for every plate.
            NewLicensePlate = InstantiateUtilities.CopyObjectAsMeshRenderer(gameObject);

            currentPlate.ChangeTexture(NewLicensePlate);
           
            StartCoroutine(Show());

            yield return new WaitForSeconds(1f);
        }

        InCorutine = false;
    }

    IEnumerator Show()
    {
        float time = 0;

        while (time < 1) 
        {
            time += 4 * Time.deltaTime;
            if (NewLicensePlate != null)
               NewLicensePlate.transform.localRotation = Quaternion.Lerp(GoalRotationOnHide, GoalRotationOnShow, Mathf.Pow(time,0.5f));
            yield return new WaitForEndOfFrame();
        }
    }

    IEnumerator Hide() 
    {
        float time = 0;

        while (time < 1)
        {
            time += 2 * Time.deltaTime;
            if (NewLicensePlate != null)
                NewLicensePlate.transform.localRotation = Quaternion.Lerp(GoalRotationOnShow, GoalRotationOnHide, Mathf.Pow(time,8f));
            yield return new WaitForEndOfFrame();
        }
    }

    void OnEnable() 
    {
        if(!InCorutine)
        StartCoroutine(ShowAllCollectedPlates());
    }

    void OnDisable()
    {
        // Clearing the flag lets the next OnEnable start a new pass.
        InCorutine = false;
    }
}
