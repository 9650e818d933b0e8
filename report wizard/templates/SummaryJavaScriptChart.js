pie("res##RESSOURCEID##", ##UPTIME##, ##DOWNTIME##);
