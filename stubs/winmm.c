/* Stand-in for the Windows sound device (winmm.dll) on Linux: PlaySoundA plays nothing. It
   opens the file it is given and returns TRUE when that is a RIFF WAVE file, FALSE otherwise. */
#include <stdio.h>
#include <string.h>

int PlaySoundA(const char *sound, void *module, unsigned int flags)
{
	char header[12];
	FILE *file = fopen(sound, "rb");
	if (file == NULL)
		return 0;
	size_t got = fread(header, 1, sizeof header, file);
	fclose(file);
	return got == sizeof header && memcmp(header, "RIFF", 4) == 0 && memcmp(header + 8, "WAVE", 4) == 0;
}
