/*
 * A debug panel for trying out SkillTheater prefabs. OnGUI draws one row of buttons for each entry
 * in prefabs. Each button clones transforms from psTest and msTest, activates that prefab's game
 * object, and passes it with the clones to SkillTheater.Set. The name button clones every psTest
 * entry, while buttons 1 to 4 clone only that many leading psTest entries. msTest is always cloned
 * in full.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class TestSkillTheater : MonoBehaviour 
{

    public SkillTheater prefab;

    /// <summary>
    /// One GUI row per element; the element's name labels the row's first button.
    /// </summary>
    public SkillTheater[] prefabs;

    /// <summary>
    /// Templates cloned on each click, so SkillTheater.Set receives new copies rather than these
    /// objects.
    /// </summary>
    public Transform[] psTest;
    public Transform[] msTest;

	void Start () 
    {
	}
	
    /// <summary>
    /// Runs for every GUI event and redraws all rows; each click creates a new set of clones.
    /// </summary>
    void OnGUI()
    {
        for(int i = 0; i < prefabs.Length; i++)
        {
            // The Begin/End horizontal pair keeps a prefab's five buttons on one line.
            GUILayout.BeginHorizontal();
            if (GUILayout.Button(prefabs[i].name))
            {
                Transform[] psTmp1 = new Transform[psTest.Length];
                for (int j = 0; j < psTest.Length; j++)
                {
                    psTmp1[j] = Instantiate(psTest[j]) as Transform;
                }

                Transform[] msTmp1 = new Transform[msTest.Length];
                for (int j = 0; j < msTest.Length; j++)
                {
                    msTmp1[j] = Instantiate(msTest[j]) as Transform;
                }

                // Activated before Set, so the prefab's object is enabled when it receives the
                // clones.
                prefabs[i].gameObject.SetActive(true);
                SkillTheater.Set(prefabs[i], psTmp1, msTmp1);
            }

            // Clones only psTest[0]; buttons 2 to 4 follow the same pattern, and each needs psTest
            // to hold at least that many entries or the indexing throws.
            if (GUILayout.Button("1"))
            {
                Transform[] psTmp1 = new Transform[1];
                for (int j = 0; j < 1; j++)
                {
                    psTmp1[j] = Instantiate(psTest[j]) as Transform;
                }

                Transform[] msTmp1 = new Transform[msTest.Length];
                for (int j = 0; j < msTest.Length; j++)
                {
                    msTmp1[j] = Instantiate(msTest[j]) as Transform;
                }

                prefabs[i].gameObject.SetActive(true);
                SkillTheater.Set(prefabs[i], psTmp1, msTmp1);
            }

            if (GUILayout.Button("2"))
            {
                Transform[] psTmp1 = new Transform[2];
                for (int j = 0; j < 2; j++)
                {
                    psTmp1[j] = Instantiate(psTest[j]) as Transform;
                }

                Transform[] msTmp1 = new Transform[msTest.Length];
                for (int j = 0; j < msTest.Length; j++)
                {
                    msTmp1[j] = Instantiate(msTest[j]) as Transform;
                }

                prefabs[i].gameObject.SetActive(true);
                SkillTheater.Set(prefabs[i], psTmp1, msTmp1);
            }

            if (GUILayout.Button("3"))
            {
                Transform[] psTmp1 = new Transform[3];
                for (int j = 0; j < 3; j++)
                {
                    psTmp1[j] = Instantiate(psTest[j]) as Transform;
                }

                Transform[] msTmp1 = new Transform[msTest.Length];
                for (int j = 0; j < msTest.Length; j++)
                {
                    msTmp1[j] = Instantiate(msTest[j]) as Transform;
                }

                prefabs[i].gameObject.SetActive(true);
                SkillTheater.Set(prefabs[i], psTmp1, msTmp1);
            }

            if (GUILayout.Button("4"))
            {
                Transform[] psTmp1 = new Transform[4];
                for (int j = 0; j < 4; j++)
                {
                    psTmp1[j] = Instantiate(psTest[j]) as Transform;
                }

                Transform[] msTmp1 = new Transform[msTest.Length];
                for (int j = 0; j < msTest.Length; j++)
                {
                    msTmp1[j] = Instantiate(msTest[j]) as Transform;
                }

                prefabs[i].gameObject.SetActive(true);
                SkillTheater.Set(prefabs[i], psTmp1, msTmp1);
            }
            GUILayout.EndHorizontal();
        }
    }

    /// <summary>
    /// Waits half a second and then ends, with no other effect.
    /// </summary>
    IEnumerator Do()
    {
        yield return new WaitForSeconds(0.5f);
    }
}
