// Fields: entry name, heading, placement index (negative = heading entry), image, image x, image y
{
Welcome
The campaign
1
zedpedia
0
0
}
{
Each month: an event card, new outbreaks, research, supplies, mercenaries, then pick a city for your zeppelin.
}
