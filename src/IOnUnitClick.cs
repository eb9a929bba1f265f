/*
 * Callback passing a unit as a byte value along with its Sprite image.
 */
using UnityEngine;

public interface IOnUnitClick
{
    void OnUnitClick(byte unit, Sprite unitImage);
}
