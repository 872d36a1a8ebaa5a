/// <summary>
/// A callback with no arguments and no result, for events like OnPress.
/// </summary>
public delegate void VoidDelegateVoid();
