/*
 * Minimal PBase subclass that reports PageNumber.None as its page.
 */
using UnityEngine;

public class TestPBase : PBase
{

    protected override PageNumber GetPageNum()
    {
        return PageNumber.None;
    }

}
