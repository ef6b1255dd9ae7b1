/* Stand-in for Windows' winmm.dll: mciSendStringA prints the MCI command, keeps each alias's tray door state, answers 0. */
#include <stdio.h>
#include <string.h>

static char aliases[16][64];
static char doors[16][16];
static int count;

static int slot(const char *alias)
{
	int i;
	for (i = 0; i < count; i++)
		if (strcmp(aliases[i], alias) == 0)
			return i;
	if (count == 16)
		return -1;
	snprintf(aliases[count], sizeof aliases[count], "%s", alias);
	strcpy(doors[count], "closed");
	return count++;
}

/* "open F: type cdaudio alias driveF", "set driveF door open|closed", "status driveF door" */
long long mciSendStringA(const char *command, char *returnValue, int returnLength, void *winHandle)
{
	char verb[16] = "", name[64] = "", what[16] = "", value[16] = "";
	const char *alias;
	int i;
	(void)winHandle;
	printf("[mci] %s\n", command);
	fflush(stdout);
	if (returnValue != NULL && returnLength > 0)
		returnValue[0] = '\0';
	sscanf(command, "%15s %63s %15s %15s", verb, name, what, value);
	alias = strstr(command, " alias ");
	if (strcmp(verb, "open") == 0 && alias != NULL && sscanf(alias + 7, "%63s", name) == 1)
		slot(name);
	else if (strcmp(verb, "set") == 0 && strcmp(what, "door") == 0 && (i = slot(name)) >= 0)
		snprintf(doors[i], sizeof doors[i], "%s", value);
	else if (strcmp(verb, "status") == 0 && strcmp(what, "door") == 0 && (i = slot(name)) >= 0 && returnValue != NULL)
		snprintf(returnValue, returnLength, "%s", doors[i]);
	return 0;
}
