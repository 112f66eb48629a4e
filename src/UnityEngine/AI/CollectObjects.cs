namespace UnityEngine.AI
{
/// <summary>
/// The values are set explicitly, so stored data keeps its meaning if entries are reordered.
/// </summary>
public enum CollectObjects
{
    All = 0,    // Gather all objects.
    Volume = 1, // Gather objects by volume.
    Children = 2, // Gather objects by children.
};
}
