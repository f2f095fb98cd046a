/*
 * Copies scene objects into a LevelData record and writes it as a JSON file under
 * Application.dataPath. Start runs the export once when the component starts. The inspector's
 * string arrays are assigned by reference. Each arrow, point and path becomes an entry holding its
 * position, rotation and scale, read through ObjectPostion, ObjectRotation and ObjectScale. Points
 * and paths also keep their GameObject tag.
 */
using UnityEngine;
using System.IO;

public class LevelGenerater : MonoBehaviour
{
    public GameObject[] pointArray;
    public GameObject[] arrowArray;
    public GameObject[] PathArray;
    public string MyLevelName;
    public string MyLevelPath;
    public string[] pathstring;
    public string[] notpathstring;
    public string[] doubleLinePathString;
    public string[] pointTagString;
    /// <summary>
    /// A single instance is reused, and each export overwrites all of its fields.
    /// </summary>
    LevelData currentLevelData = new LevelData();
    public void ConvertLevelDataToJson()
    {
        currentLevelData.LevelName = MyLevelName;
        currentLevelData.levelpathString = pathstring;
        currentLevelData.notlevelpathString = notpathstring;
        currentLevelData.doubleLevelliLinePathString = doubleLinePathString;
        currentLevelData.leveltagString = pointTagString;
        // The array is sized to the inspector list. A null list or a null element throws
        // NullReferenceException before anything is written.
        currentLevelData.levelArrow = new Arrow[arrowArray.Length];
        for (int i = 0; i < arrowArray.Length; i++)
        {
            currentLevelData.levelArrow[i] = new Arrow();
            currentLevelData.levelArrow[i].cusTransform = new CustomTransfom();
            currentLevelData.levelArrow[i].cusTransform.objectPos = new ObjectPostion(arrowArray[i].transform);
            currentLevelData.levelArrow[i].cusTransform.objectRot = new ObjectRotation(arrowArray[i].transform);
            currentLevelData.levelArrow[i].cusTransform.objectScale = new ObjectScale(arrowArray[i].transform);
        }
        currentLevelData.levelPoint = new Point[pointArray.Length];
        for (int j = 0; j < pointArray.Length; j++)
        {
            currentLevelData.levelPoint[j] = new Point();
            // The tag is stored beside the transform so that each point keeps its category in the
            // JSON.
            currentLevelData.levelPoint[j].tagNAme = pointArray[j].tag;
            currentLevelData.levelPoint[j].cusTransform = new CustomTransfom();
            currentLevelData.levelPoint[j].cusTransform.objectPos = new ObjectPostion(pointArray[j].transform);
            currentLevelData.levelPoint[j].cusTransform.objectRot = new ObjectRotation(pointArray[j].transform);
            currentLevelData.levelPoint[j].cusTransform.objectScale = new ObjectScale(pointArray[j].transform);
        }
        currentLevelData.levelPath = new Path[PathArray.Length];
        for (int k = 0; k < PathArray.Length; k++)
        {
            currentLevelData.levelPath[k] = new Path();
            currentLevelData.levelPath[k].tagNAme = PathArray[k].tag;
            currentLevelData.levelPath[k].cusTransform = new CustomTransfom();
            currentLevelData.levelPath[k].cusTransform.objectPos = new ObjectPostion(PathArray[k].transform);
            currentLevelData.levelPath[k].cusTransform.objectRot = new ObjectRotation(PathArray[k].transform);
            currentLevelData.levelPath[k].cusTransform.objectScale = new ObjectScale(PathArray[k].transform);
        }
        string result = JsonUtility.ToJson(currentLevelData);
        // For example, a MyLevelName of "Stage3" gives dataPath + "/Resources/Level1/Stage3.json".
        // WriteAllText replaces an existing file and throws if the folder does not exist.
        MyLevelPath = Application.dataPath + "/Resources/Level1/" +MyLevelName + ".json";
        File.WriteAllText(MyLevelPath, result);
        Debug.Log(MyLevelPath);
    }
    void Start ()
    {
        ConvertLevelDataToJson();
    }
    void Update ()
    {
		
	}
}
