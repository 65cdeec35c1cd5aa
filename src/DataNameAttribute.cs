/*
 * Attribute that stores one name string, given at construction, in Name.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DataNameAttribute : Attribute
{
    public string Name;

    public DataNameAttribute(string name)
    {
        Name = name;
    }
}
