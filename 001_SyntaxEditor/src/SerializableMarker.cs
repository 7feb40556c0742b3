using System;

[Serializable]
internal class SerializableMarker
{
}
