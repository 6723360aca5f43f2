/*
 * Shows the icon for the saved car type; the stored index must lie within carSprites, and an unset
 * key reads as 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class CarIconController : MonoBehaviour {

    public Image carIcon;
    public Sprite[] carSprites;
    private int carType;

    // Use this for initialization
    void Start () {
        carType = PlayerPrefs.GetInt("Car Type");            
        carIcon.sprite = carSprites[carType];               
    }
}
