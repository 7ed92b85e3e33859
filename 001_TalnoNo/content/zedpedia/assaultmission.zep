// Fields: entry name, heading, placement index (negative = heading entry), image, image x, image y
{
Full-blown epidemic
Scorched earth
7
zedpedia
0
0
}
{
A city at the top outbreak levels can only be cleared: destroy every Zed before nightfall.
}
