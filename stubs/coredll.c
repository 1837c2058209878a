/* Stand-in für SetSystemTime aus coredll.dll, der Systembibliothek des Telefons.
 * Stellt die Uhr dieses Rechners nicht: gibt Datum und Uhrzeit auf stderr aus und meldet Erfolg. */
#include <stdio.h>
#include <stdint.h>

/* Die acht 16-Bit-Felder von SYSTEMTIME: Jahr, Monat, Wochentag, Tag, Stunde, Minute, Sekunde, Millisekunde */
int SetSystemTime(const int16_t *zeit)
{
    fprintf(stderr, "SetSystemTime: %02d.%02d.%04d %02d:%02d:%02d UTC\n", zeit[3], zeit[1], zeit[0], zeit[4], zeit[5], zeit[6]);
    return 1;
}
