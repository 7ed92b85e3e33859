// Fields: entry name, heading, placement index (negative = heading entry), image, image x, image y
{
Llama bombs
Airborne ordnance
8
zedpedia
0
0
}
{
Llama bombs wipe out every Zed in the territories you pick.
}
