// Stand-in for the Tallabex framework: the enums of the theming components.
namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public enum DialogPosition { Center }

public enum LoadingIndicatorPlacement { Center, Top }

public enum ObjectFit { None, Contain }

public enum ObjectPosition { Center }

public enum Anchor { Left, Right, Top, Bottom }
