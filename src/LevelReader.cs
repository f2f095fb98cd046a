using System;
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Reads the level named by LevelToBeRead from Resources/Level1 (LevelGenerater's format), builds
/// its dots, paths and arrows under parent and hands the level to DrawLine.
/// </summary>
public class LevelReader : MonoBehaviour
{
    public static LevelReader instance = null;
    public string LevelToBeRead;
    public GameObject parent;
    public GameObject pointPrefab, pathPrefab, arrowPrefab;

    void Awake()
    {
        if (instance == null)
            instance = this;
    }

    public void ReadLevel()
    {
        TextAsset levelFile = Resources.Load("Level1/" + LevelToBeRead) as TextAsset;
        LevelData levelData = JsonUtility.FromJson<LevelData>(levelFile.text);

        for (int i = parent.transform.childCount - 1; i >= 0; i--)
        {
            Destroy(parent.transform.GetChild(i).gameObject);
        }
        // The game-over coroutine hides parent; a new level shows it again.
        parent.SetActive(true);

        GameObject[] points = new GameObject[levelData.levelPoint.Length];
        for (int i = 0; i < points.Length; i++)
        {
            points[i] = CreateObject(pointPrefab, levelData.levelPoint[i].cusTransform, levelData.levelPoint[i].tagNAme);
        }
        // Path objects are tagged with their key ("AB"), as undo and restart expect.
        List<GameObject> paths = new List<GameObject>();
        foreach (Path path in levelData.levelPath)
        {
            paths.Add(CreateObject(pathPrefab, path.cusTransform, path.tagNAme));
        }
        foreach (Arrow arrow in levelData.levelArrow)
        {
            CreateObject(arrowPrefab, arrow.cusTransform, arrowPrefab.tag);
        }

        DrawLine drawLine = DrawLine.instance;
        drawLine.point_objects = points;
        drawLine.possiblePathObject = paths;
        drawLine.possibalPathString = new List<string>(levelData.levelpathString);
        drawLine.notPossibalPathString = new List<string>(levelData.notlevelpathString);
        drawLine.doubleLinePathString = new List<string>(levelData.doubleLevelliLinePathString);
        drawLine.HintObjects = new List<GameObject>();
        foreach (string tagName in levelData.leveltagString)
        {
            drawLine.HintObjects.Add(Array.Find(points, point => point.tag == tagName));
        }
        // Clears the last level's progress and starts this one clean.
        drawLine.RestartPanal_YesClick();
    }

    GameObject CreateObject(GameObject prefab, CustomTransfom cusTransform, string tagName)
    {
        GameObject copy = Instantiate(prefab);
        copy.transform.SetParent(parent.transform, false);
        copy.tag = tagName;
        copy.transform.position = cusTransform.objectPos.ToVector3();
        copy.transform.eulerAngles = cusTransform.objectRot.ToVector3();
        copy.transform.localScale = cusTransform.objectScale.ToVector3();
        return copy;
    }
}
