/*
 * Plain serializable record of a name plus price, speed, fuel and condition values, editable in
 * Unity's inspector.
 */
using UnityEngine;

[System.Serializable]
public class CarShopPrefab
{
    [SerializeField]
    public string name;

    [SerializeField]
    public float price;

    [SerializeField]
    public float speed;

    [SerializeField]
    public float fuel;

    [SerializeField]
    public float condition;
}
