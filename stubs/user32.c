/* Stand-in for the one Windows user32.dll call that TypePal makes (Modules/Common/HotKey.cs).
 * Mono finds it as libuser32.dll.so beside TypePal.exe. It reports success and delivers no keys:
 * there is no system-wide hotkey under X11 here. */
int RegisterHotKey(void *hWnd, int id, unsigned int fsModifiers, unsigned int vk)
{
    (void)hWnd; (void)id; (void)fsModifiers; (void)vk;
    return 1;
}
