/*
 * Declares PackedSpriteMirror as a SpriteBaseMirror that adds no members.
 */
using UnityEngine;

public class PackedSpriteMirror : SpriteBaseMirror {	
}
