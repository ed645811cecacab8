/*
 * Enumerates eleven sound effect kinds, numbered from zero in declaration order.
 */
using UnityEngine;


public enum SoundEffectTypes
{
    BoxMove, BoxRotate, CloseWindow,ConfirmPlacement, Donate, DoorOpen, DoorClose, PickUp, PlaceInBox, SetDown, TapeUpBox,
    
}
