bar("res##RESSOURCEID##", ##UPTIME##, ##DOWNTIME##);
