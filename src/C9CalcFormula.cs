/*
 * Rejects the formula when any node's cell number is zero; otherwise checks that the cell numbers
 * add up to sum.
 */
using System;
using System.Linq;

[Serializable]
public class C9CalcFormula
{
    public C9ItemCell[] nodes;
    public int sum;

    public bool VerifyFormula()
    {
        if (nodes.FirstOrDefault((node)=> node.CellNumber == 0))
        {
            return false;
        }
        return nodes.Sum((node) => node.CellNumber) == sum;
    }
}
