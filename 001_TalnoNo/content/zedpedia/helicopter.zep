// Fields: entry name, heading, placement index (negative = heading entry), image, image x, image y
{
Evac Helicopter
Your forces
0
zedpedia
0
0
}
{
Evac Helicopter: a placeholder page.
}
