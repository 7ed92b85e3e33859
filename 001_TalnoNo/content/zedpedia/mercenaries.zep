// Fields: entry name, heading, placement index (negative = heading entry), image, image x, image y
{
Mercenaries
Hired help
2
zedpedia
0
0
}
{
Captured cities offer mercenary squads. Hire them with supplies in the mercenary phase.
}
