// Fields: entry name, heading, placement index (negative = heading entry), image, image x, image y
{
Research
The Department of Retribution
3
zedpedia
0
0
}
{
Research labs in your territories advance a project each month.
}
