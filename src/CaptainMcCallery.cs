/*
 * A Player subclass with no added behaviour; its constructor only calls the base one.
 */
using UnityEngine;

public class CaptainMcCallery : Player {

    public CaptainMcCallery() : base()
    {
        
    }
}
