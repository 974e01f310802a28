/* Stand-in for the two Windows system calls FormMain.LoadSettings makes (not the real libraries).
   Built as libkernel32.so and libuser32.so beside the exe, where Mono looks up [DllImport("kernel32")]
   and [DllImport("user32.dll")]. LoadString gives the English button captions of ids 800 to 810. */
#include <string.h>

static const char *captions[] = { "OK", "Cancel", "&Abort", "&Retry", "&Ignore", "&Yes", "&No",
                                  "&Close", "&Help", "&Try Again", "&Continue" };

void *LoadLibrary(const char *fileName)
{
    (void)fileName;
    return (void *)captions;
}

int LoadString(void *instance, unsigned int id, char *buffer, int bufferMax)
{
    (void)instance;
    if (id < 800 || id > 810 || buffer == NULL || bufferMax <= 0)
        return 0;
    int length = (int)strlen(captions[id - 800]);
    if (length > bufferMax - 1)
        length = bufferMax - 1;
    memcpy(buffer, captions[id - 800], length);
    buffer[length] = '\0';
    return length;
}
