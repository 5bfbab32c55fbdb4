// Stand-in for the Unity engine: lets the DragonBones stand-in use the player loop's hooks.
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("DragonBones")]
