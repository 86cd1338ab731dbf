// Stand-in for the Tallabex framework: the page-level hosts for popups, drawers and layers (they render nothing).
using Microsoft.AspNetCore.Components;

namespace Tallabex.AspNetCore.WebAssembly.Theming.Components;

public class PopupProvider : ComponentBase { }

public class DrawerContainer : ComponentBase { }

public class LayerHost : ComponentBase { }
