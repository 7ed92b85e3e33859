// Fields: entry name, heading, placement index (negative = heading entry), image, image x, image y
{
Zombies
Know your enemy
0
zedpedia
0
0
}
{
Zombies: a placeholder page.
}
