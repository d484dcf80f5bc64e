using System;

/// <summary>
/// The account saved on this device. A struct, so a missing file reads as "no account" (id 0).
/// </summary>
public struct IDPair
{
        public uint m_playerID;
        // MainGameRoot.s_version of the app that saved it.
        public int m_version;
        public Guid m_guid;
}
