pie("srv##ID##", ##UPTIME##, ##DOWNTIME##);
