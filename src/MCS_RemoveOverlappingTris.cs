/*
 * Component type that adds nothing to MCS_RemoveTris, so all its behavior is inherited.
 */
using MeshCombineStudio;

public class MCS_RemoveOverlappingTris : MCS_RemoveTris {
}
