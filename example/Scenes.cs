// The game's scenes, built in code (there are no engine scene files here).
public static partial class Scenes {
}
