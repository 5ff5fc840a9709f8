// Module is what callers call the window a ModuleConfig entry gives back (Popup), e.g.
// "Module module = ModuleConfig.getInstance().getModule(\"area\", false);".
global using Module = Popup;
