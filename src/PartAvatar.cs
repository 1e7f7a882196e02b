/*
 * Dresses a skinned character from swappable prefab parts. Awake makes one empty child renderer
 * per part and gathers the avatar's bones. Each change copies a prefab, moves its mesh and
 * materials onto the matching child renderer, then destroys the copy. Start loads the body, then
 * the face, hair and clothes chosen in PlayerPrefs, then applies blend shape weights and skin
 * colour from CSGameManager. The Change methods save their index together with a ChangeCloth flag
 * of 1, so the next SetUp restores those choices.
 */
using UnityEngine;
using System.Collections.Generic;

public class PartAvatar : MonoBehaviour
{
    public enum PART
    {
        BODY,
        FACE,
        HAIR,
        CLOTHES,
        MAX
    }

    public GameObject[] m_body;

    Object[] m_face;
    Object[] m_hair;
    Object[] m_clothes;

    Transform[] m_targetBones;

    int m_bodyIndex;
    int m_faceIndex;
    int m_hairIndex;
    int m_clothesIndex;

    Dictionary<PART, SkinnedMeshRenderer> m_targetRenderers = new Dictionary<PART, SkinnedMeshRenderer>();
    /// <summary>
    /// Indexed by (int)PART, so Awake must add the arrays in enum order: body, face, hair, clothes.
    /// </summary>
    List<Object[]> m_modelList = new List<Object[]>();

    // Use this for initialization
    void Awake()
    {

        // Bones are collected before the part children exist, so those children never join the
        // name lookup; passing true includes inactive transforms.
        m_targetBones = transform.GetComponentsInChildren<Transform>(true);

        // Makes four children, BODY through CLOTHES, each on the "Athlete" layer with an empty
        // SkinnedMeshRenderer for later parts to fill.
        for (int index = 0 ; index < (int)PART.MAX ; ++index)
        {
            GameObject obj = new GameObject();
            obj.name = ((PART)index).ToString();
            obj.transform.parent = transform;
            obj.gameObject.layer = LayerMask.NameToLayer("Athlete");
            m_targetRenderers.Add((PART)index, obj.AddComponent<SkinnedMeshRenderer>());
        }

        m_hair      = CSGameManager.Instance.m_hair;
        m_clothes = CSGameManager.Instance.m_clothes;
        m_face      = CSGameManager.Instance.m_face;


        m_modelList.Add(m_body);
        m_modelList.Add(m_face);
        m_modelList.Add(m_hair);
        m_modelList.Add(m_clothes);

    }

    void Start()
    {
        // SetUp has to load the clothes before the blend shape loop, since ChangeBreastSize only
        // touches the clothes renderer once it has a mesh.
        ChangePart(PART.BODY, m_bodyIndex);
        SetUp();
        // Charactor_Size[i] drives blend shape i for i from 0 to 3.
        for (int index = 0 ; index < (int)PART.MAX ; ++index)
        {
            ChangeBreastSize(index, CSGameManager.Instance.Charactor_Size[index]);
        }
    }

    //髪変更
    public void ChangeHair(int hairIndex)
    {
        m_hairIndex = hairIndex;
        ChangePart(PART.HAIR, m_hairIndex);

        PlayerPrefs.SetInt("m_hairIndex", m_hairIndex);
        PlayerPrefs.SetInt("ChangeCloth", 1);
    }

    //服を変える
    public void ChangeCloth(int clothIndex)
    {    
        m_clothesIndex = clothIndex;
        ChangePart(PART.CLOTHES, m_clothesIndex);

        PlayerPrefs.SetInt("m_clothesIndex", m_clothesIndex);
        PlayerPrefs.SetInt("ChangeCloth", 1);
    }

    //顔を変更
    public void ChangeFace(int faceIndex)
    {
        m_faceIndex = faceIndex;
        ChangeFacePart(PART.FACE, m_faceIndex);

        PlayerPrefs.SetInt("m_faceIndex", m_faceIndex);
        PlayerPrefs.SetInt("ChangeCloth", 1);
    }

    //パーツを変更
    public void ChangePart(PART part, int index)
    {

        //コピーして作成する

        var modelGameObject = m_modelList[(int)part][index] as GameObject;
        modelGameObject = Instantiate(modelGameObject) as GameObject;


        // The prefab itself is never edited: a copy is made, its first SkinnedMeshRenderer in the
        // hierarchy is read, and the copy is destroyed once its mesh and materials are taken.
        var model = modelGameObject.GetComponentInChildren<SkinnedMeshRenderer>();


        var trans = new List<Transform>();
        // Rebinds each source bone to the avatar bone of the same name, in source order; a bone
        // with no same-named match is left out, and on duplicate names the first match wins.
        foreach (Transform bone in model.bones)
        {
            foreach (Transform targetBone in m_targetBones)
            {
                if (targetBone.name == bone.name)
                {
                    trans.Add(targetBone);
                    break;
                }
            }
        }

        // Bones are set along with the mesh so the borrowed mesh deforms with this avatar's
        // skeleton, not the copy's.
        m_targetRenderers[part].bones = trans.ToArray();

        m_targetRenderers[part].sharedMesh = model.sharedMesh;
        m_targetRenderers[part].materials = model.materials;

        // The copy is only a carrier; Unity's Destroy removes it at the end of the frame.
        Destroy(modelGameObject);
    }


    public void ChangeFacePart(PART part, int index)
    {
        //コピーして作成する

        var modelGameObject = m_modelList[(int)part][index] as GameObject;

        modelGameObject = Instantiate(modelGameObject) as GameObject;

        // Face prefabs are read from the copy's root object and get no per-bone remap; instead the
        // renderer's root bone is set to the avatar bone named "Bip001 Head".
        var model = modelGameObject.GetComponent<SkinnedMeshRenderer>();

        
        Transform   trans = modelGameObject.transform;

        foreach (Transform tr in m_targetBones)
        {
            if (tr.name == "Bip001 Head")
            {
                trans = tr;
                break;
            }
        }

        m_targetRenderers[part].rootBone = trans;
        m_targetRenderers[part].sharedMesh = model.sharedMesh;
        m_targetRenderers[part].materials = model.materials;

        Destroy(modelGameObject);
    }

    //バスとサイズの調整
    public void ChangeBreastSize(int index, float size)
    {
        // Example: index 1, size 50 sets blend shape 1 to 50 on the body, and on the clothes when
        // they have a mesh; the clothes are written only if their weight differs.
        m_targetRenderers[PART.BODY].SetBlendShapeWeight(index, size);

        if (m_targetRenderers[PART.CLOTHES] != null && m_targetRenderers[PART.CLOTHES].sharedMesh != null)
        {
            if (m_targetRenderers[PART.CLOTHES].GetBlendShapeWeight(index) != size)
            {
                m_targetRenderers[PART.CLOTHES].SetBlendShapeWeight(index, size);
            }
        }
    }

    //肌の色
    public void ChangeSkinColor(Color color)
    {
        // Only body and face are tinted; Renderer.material gives each renderer its own material
        // instance, so prefab materials stay unchanged.
        m_targetRenderers[PART.BODY].material.color = color;
        m_targetRenderers[PART.FACE].material.color = color;
    }

    private void SetUp()
    {
        
        // A flag of 1 means a Change method saved the indices, so they are read back exactly as
        // stored.
        if (PlayerPrefs.GetInt("ChangeCloth") == 1)
        {
            m_hairIndex     = PlayerPrefs.GetInt("m_hairIndex");
            m_clothesIndex  = PlayerPrefs.GetInt("m_clothesIndex");
            m_faceIndex     = PlayerPrefs.GetInt("m_faceIndex");
            ChangeFacePart(PART.FACE, m_faceIndex);
            ChangePart(PART.HAIR, m_hairIndex);
            ChangePart(PART.CLOTHES, m_clothesIndex);
        }
        else if (PlayerPrefs.GetInt("ChangeCloth") == 0)
        {
            // A missing key reads as 0, so a fresh install lands here: hair 3, clothes 35 and face
            // 3 are used and written back. Any other flag value loads no face, hair or clothes.
            m_hairIndex     = PlayerPrefs.GetInt("m_hairIndex", 3);
            m_clothesIndex  = PlayerPrefs.GetInt("m_clothesIndex", 35);
            m_faceIndex     = PlayerPrefs.GetInt("m_faceIndex", 3);

            PlayerPrefs.SetInt("m_hairIndex", m_hairIndex);
            PlayerPrefs.SetInt("m_clothesIndex", m_clothesIndex);
            PlayerPrefs.SetInt("m_faceIndex", m_faceIndex);

            ChangeFacePart(PART.FACE, m_faceIndex);
            ChangePart(PART.HAIR, m_hairIndex);
            ChangePart(PART.CLOTHES, m_clothesIndex);
        }

        // Skin colour comes from the first three ColorRGB entries, with alpha at 1.
        ChangeSkinColor(new Color(CSGameManager.Instance.ColorRGB[0], CSGameManager.Instance.ColorRGB[1], CSGameManager.Instance.ColorRGB[2]));
        
    }

    public void ChangeToMenuModule()
    {
        CSModuleControlScript.Instance.ChangeModule(CSModuleControlScript.MODULE_INDEX.MENU_MODULE);
    }
}
