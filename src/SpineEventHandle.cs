/*
 * Callback signature that takes one SpineEventData argument and returns nothing.
 */
using UnityEngine;
using Spine;

public delegate void SpineEventHandle(SpineEventData eventData);
